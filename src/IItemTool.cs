
/// <summary>
/// ItemTool casts the scene's MainBase to this interface when a card is tapped.
/// </summary>
public interface IItemTool {
    void Select (Item item);
}
