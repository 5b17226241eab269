
[System.Serializable]
public class Item {

    /// <summary>In slide-panel order: MainShop indexes its panels by this.</summary>
    public enum TYPE {
        FOOD,
        ROOM,
        SPECIAL
    }

    public string Name;
    public TYPE Type;
    public int Level;
    public int Price;
    public bool bSale;
    public string Info;
    public float Chance;
}
