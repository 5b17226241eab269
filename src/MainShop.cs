/*
 * Runs the shop scene as a phase machine. After the window opens, it chooses a visiting friend,
 * records a first meeting with MEvent and plays the welcome. WelcomeDone then moves it to
 * WAIT_INPUT, where the user's junk is exchanged for Kirakira once. Select and Buy handle
 * purchases through the dialog. Shop cards are filled from the item table, one slide panel per
 * item type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainShop : MainBase, IItemShop {

    public enum PH{ 
        INITIALIZE,
        WINDOW_WAIT,
        FIRSTTASK,
        PANEL_ON,
        WAIT_INPUT
    }

    /// <summary>
    /// Shows the OK and yes/no panels for exchange and purchase messages.
    /// </summary>
    public Dialog dialog;
    public ShopFriend friend;
    /// <summary>
    /// Once true, Update does not exchange again in this scene.
    /// </summary>
    public bool bExchangeDone;
    public Item SelectItem;

    /// <summary>
    /// The panel index matches the numeric item Type, from 0 to 2.
    /// </summary>
    public SlidePanel[] slidePanels = new SlidePanel[3];

	// Use this for initialization
	protected override void Start () {
	    base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
	    switch(Phase){
            case (int)PH.INITIALIZE:
                SingletonMonoBehaviour<MSound>.Instance.PlayBGM(BGM_Type.SHOP);
                PrepareItems();
                SingletonMonoBehaviour<MScene>.Instance.SceneWindowOpen();
                SetPhase((int)PH.WINDOW_WAIT);
                break;
            case (int)PH.WINDOW_WAIT:
                if(SingletonMonoBehaviour<MScene>.Instance.gameObject.GetComponent<AnimBase>().isStateIdle()){
                    // The friend is marked as met right away; MEvent shows its first-contact
                    // dialog later, once events are unblocked.
                    int friendIndex = ChooseFriend();
                    if(!SingletonMonoBehaviour<MUser>.Instance.Data.Friend[friendIndex])
                    {
                        SingletonMonoBehaviour<MUser>.Instance.Data.Friend[friendIndex] = true;
                        SingletonMonoBehaviour<MEvent>.Instance.FirstContactReq(SingletonMonoBehaviour<MItem>.Instance.Friend[friendIndex].Name);
                    }
                    base.StartCoroutine(friend.coWelcome(friendIndex));
                    // Stays in FIRSTTASK until WelcomeDone is called.
                    SetPhase((int)PH.FIRSTTASK);
                }
                break;
            
            case (int)PH.FIRSTTASK:
                break;

            case (int)PH.PANEL_ON:
                break;

            case (int)PH.WAIT_INPUT:
                // The exchange runs on the first WAIT_INPUT frame.
                if(!bExchangeDone)
                {
                    Exchange();
                }
                break;
	    }
	}

    public override bool isEventBlock(){
        // Events such as the first-contact dialog wait until the exchange has run and the shop is
        // idle.
        if(Phase == (int)PH.WAIT_INPUT && bExchangeDone){
            return false;
        } else {
            return true;
        }
    }

    private void PrepareItems()
    {
        Item[] items = SingletonMonoBehaviour<MItem>.Instance.Items;

        for(int type = 0; type < slidePanels.Length; type++)
        {
            // The panel must hold at least as many cards as there are items on sale of its type;
            // spare cards are hidden.
            List<GameObject> shopCardList = slidePanels[type].GetAllItems();
            int num = 0;
            for(int i = 0; i < items.Length; i++)
            {
                // Only items that are on sale and of the panel's type fill its cards, in table
                // order.
                if((int)items[i].Type == type && items[i].bSale)
                {
                    shopCardList[num].GetComponent<ItemShop>().Initialise(items[i]);
                    num++;
                }
            }
            if(shopCardList.Count > num)
            {
                for(int i = num; i < shopCardList.Count; i++)
                {
                    shopCardList[i].SetActive(false);
                }
            }
            // Reload runs after the cards are filled and hidden, so the panel matches them.
            slidePanels[type].Reload();
        }
    }

    /// <summary>
    /// Returns a friend index. TANUKI is the default. KITSUNE and FUKUROU each take a 10% roll and
    /// need the matching special junk, and FUKUROU also needs level 40 and Gokigen exactly 10. Below
    /// level 20 the result is always TANUKI.
    /// </summary>
    public int ChooseFriend()
    {
        UserData _Data = SingletonMonoBehaviour<MUser>.Instance.Data;

        int level = _Data.Level;
        if(level >= 20)
        {
            if(_Data.SpecialJunk[0] && MathUtil.Chance(0.1f))
            {
                return (int)Global.FRIEND.KITSUNE;
            }
            if(level >= 40 && _Data.Gokigen == 10 && MathUtil.Chance(0.1f) && _Data.SpecialJunk[1])
            {
                return (int)Global.FRIEND.FUKUROU;
            }
        }

        return (int)Global.FRIEND.TANUKI;
    }

    /// <summary>
    /// Has an effect only from FIRSTTASK, which covers the welcome and the exchange message.
    /// </summary>
    public void WelcomeDone()
    {
        if(Phase == (int)PH.FIRSTTASK)
        {
            SetPhase((int)PH.WAIT_INPUT);
        }
    }

    public void Exchange()
    {
        int exchange_kirakira = 0;
        Item[] items = SingletonMonoBehaviour<MItem>.Instance.Junks;
        int[] UserJunks = SingletonMonoBehaviour<MUser>.Instance.Data.Junk;
        // User junk counts line up with the Junks table by index.
        for(int i = 0; i < items.Length;i++)
        {
            // The total is count times price, for example 3 junks at 10 plus 2 at 5 gives 40, and
            // every count is reset to 0.
            exchange_kirakira += UserJunks[i] * items[i].Price;
            UserJunks[i] = 0;
        }
        
        if(exchange_kirakira > 0)
        {
            SingletonMonoBehaviour<MUser>.Instance.Data.Kirakira += exchange_kirakira;
            string kirakiraText = "ガラクタを" + exchange_kirakira.ToString() + "キラキラと交換しました。";
            dialog.OKPanel(kirakiraText, false);
            // Going back to FIRSTTASK keeps events blocked while the message is shown, until
            // WelcomeDone or PanelOFF moves the phase on.
            SetPhase((int)PH.FIRSTTASK);
        }
        else
        {
            SetPhase((int)PH.WAIT_INPUT);
        }
        
        // Set on both paths, so finding nothing to exchange still counts as done.
        bExchangeDone = true;
    }

    public void Select(Item item)
    {
        // PANEL_ON keeps events blocked while a panel is open.
        SetPhase((int)PH.PANEL_ON);
        SelectItem = item;

        UserData _Data = SingletonMonoBehaviour<MUser>.Instance.Data;
        
        int kirakira = _Data.Kirakira;

        if(item.Type == Item.TYPE.ROOM)
        {
            // Room items can be owned only once. The lookup here matches by reference, while Buy
            // matches by name through MItem.Index.
            if(_Data.Item[System.Array.IndexOf(SingletonMonoBehaviour<MItem>.Instance.Items,item)]>0){
                string buytext="このアイテムは\nすでに持っています";
                dialog.OKPanel(buytext, false);
                return;
            }
        }

        //キラキラを持ってる場合
        if(kirakira >= item.Price)
        {
            string buytext = item.Name + item.Price.ToString() + "KR\nを購入しますか？";
            dialog.YesNoPanel(buytext);
        }
        else //キラキラを持ってない場合
        {
            string buytext = "キラキラが足りません";
            dialog.OKPanel(buytext, false);
        }
    }

    public void Buy()
    {
        // Relies on Select having stored the item and checked the price; nothing is checked again
        // here.
        int idnum = SingletonMonoBehaviour<MItem>.Instance.Index(SelectItem);
        SingletonMonoBehaviour<MUser>.Instance.Data.Kirakira -= SelectItem.Price;
        SingletonMonoBehaviour<MUser>.Instance.Data.Item[idnum]++;
        // Records that the item was bought at some time, even after later uses bring its count
        // back to 0.
        SingletonMonoBehaviour<MUser>.Instance.Data.bPastBuy[idnum] = true;
        string buytext = "購入しました";
        dialog.OKPanel(buytext, true);
    }

    public void PanelOFF()
    {
        SetPhase((int)PH.WAIT_INPUT);
        dialog.PanelOFF();
    }



}
