using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tool box card. A tap selects its item in the scene's IItemTool.
/// </summary>
public class ItemTool : MonoBehaviour {

    public Item item;

    public void Initialise (Item i_item) {
        item = i_item;
        int count = SingletonMonoBehaviour<MUser>.Instance.Data.Item[SingletonMonoBehaviour<MItem>.Instance.Index(item)];
        GetComponent<Text>().text = item.Name + " x" + count.ToString();
    }

    public void OnClick () {
        (FindObjectOfType<MainBase>() as IItemTool).Select(item);
    }
}
