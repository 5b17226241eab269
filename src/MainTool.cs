/*
 * Runs the tool scene, which lists the items the user owns and lets one be used. PrepareItems
 * fills the slide panel cards before the window opens, and events are allowed only in WAIT_INPUT.
 * Select opens a panel that fits the item type; UseItem then stores the chosen item in MUser and
 * loads the room scene to apply it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainTool : MainBase,IItemTool {

    public enum PH{ 
        INITIALIZE,
        WINDOW_WAIT,
        WAIT_INPUT,
        INFO
    }

    public Dialog dialog;
    public SlidePanel slidePanel;
    public Item SelectItem;

	// Use this for initialization
	protected override void Start () {
	    base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
        switch(Phase){
            case (int)PH.INITIALIZE:
                PrepareItems();
                SingletonMonoBehaviour<MSound>.Instance.PlayBGM(BGM_Type.OPTION);
                SingletonMonoBehaviour<MScene>.Instance.SceneWindowOpen();
                SetPhase((int)PH.WINDOW_WAIT);
                break;
            case (int)PH.WINDOW_WAIT:
                if(SingletonMonoBehaviour<MScene>.Instance.gameObject.GetComponent<AnimBase>().isStateIdle()){
                    SetPhase((int)PH.WAIT_INPUT);
                }
                break;

            case (int)PH.WAIT_INPUT:
                break;
            case (int)PH.INFO:
                break;
	    }
    }

    public override bool isEventBlock()
    {
    	if(Phase == (int)PH.WAIT_INPUT){
    		return false;
    	} else {
    		return true;
    	}
    }

    private void PrepareItems()
    {
        Item[] items = SingletonMonoBehaviour<MItem>.Instance.Items;
        int[] UserItems = SingletonMonoBehaviour<MUser>.Instance.Data.Item;
        // The panel must hold at least as many cards as there are items with a positive count;
        // spare cards are hidden.
        List<GameObject> toolCardList = slidePanel.GetAllItems();
        int num = 0;
        for(int i = 0; i < items.Length;i++)
        {
            // Any positive count lists the item once, in table order.
            if(UserItems[i] > 0)
            {
                toolCardList[num].GetComponent<ItemTool>().Initialise(items[i]);
                num++;
            }
        }
        if(toolCardList.Count > num)
        {
            for(int i = num; i < toolCardList.Count; i++)
            {
                toolCardList[i].SetActive(false);
            }
        }
        slidePanel.Reload();
    }

    public void Select(Item item)
    {
        // INFO blocks events while the panel is open.
        SetPhase((int)PH.INFO);
        SelectItem = item;

        // Picking the room that is already in use does nothing, and the phase goes back to WAIT_INPUT.
        if(item.Type == Item.TYPE.ROOM)
        {
            if(SingletonMonoBehaviour<MUser>.Instance.Data.RoomName == item.Name)
            {
                SetPhase((int)PH.WAIT_INPUT);
                return;
            }
            string itemtext = item.Name + "に模様替えしますか？";
            dialog.YesNoPanel(itemtext);
        }
        else if(item.Type == Item.TYPE.SPECIAL)
        {
            dialog.OKPanel(item.Info, false);
        }
        else if(SingletonMonoBehaviour<MEvent>.Instance.isWalking())
        {
            string itemtext = "すずにゃんは散歩中です";
            dialog.OKPanel(itemtext, false);
        }
        else
        {
            string itemtext = item.Name + "をすずにゃんにあげますか？";
            dialog.YesNoPanel(itemtext);
        }
    }

    public void PanelOFF()
    {
        dialog.PanelOFF();
        SetPhase((int)PH.WAIT_INPUT);
    }

    public void UseItem()
    {
        // Room items are not consumed; only RoomName changes. Other items lose one from their
        // count. The room scene reads bUseItem and useItem.
        SingletonMonoBehaviour<MUser>.Instance.bUseItem = true;
        SingletonMonoBehaviour<MUser>.Instance.useItem = SelectItem;
        // Finds the index by name in the Items table.
        int idx = SingletonMonoBehaviour<MItem>.Instance.Index(SelectItem);
        if(SelectItem.Type == Item.TYPE.ROOM)
        {
            SingletonMonoBehaviour<MUser>.Instance.Data.RoomName = SelectItem.Name;
        }
        else
        {
            SingletonMonoBehaviour<MUser>.Instance.Data.Item[idx]--;
        }
        SingletonMonoBehaviour<MScene>.Instance.LoadScene((int)Global.SCENE.ROOM);
    }

}
