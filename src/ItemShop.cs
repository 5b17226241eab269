using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop card. A tap selects its item in the scene's IItemShop.
/// </summary>
public class ItemShop : MonoBehaviour {

    public Item item;

    public void Initialise (Item i_item) {
        item = i_item;
        GetComponent<Text>().text = item.Name + " " + item.Price.ToString() + "KR";
    }

    public void OnClick () {
        (FindObjectOfType<MainBase>() as IItemShop).Select(item);
    }
}
