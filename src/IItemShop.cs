
/// <summary>
/// ItemShop casts the scene's MainBase to this interface when a card is tapped.
/// </summary>
public interface IItemShop {
    void Select (Item item);
}
