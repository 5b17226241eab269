/*
 * Exercises the shop and tool box scenes: a friend greeting on the first visit, seeded special
 * friend draws, junk exchange, buying, and using items. Each test sets the user's Kirakira, junk
 * and item counts before entering a scene. It then taps cards and dialog buttons by object path
 * and checks both the dialog text and the saved user fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests {

    [Fact]
    public void ShopGreetsWithTheFriendAndAFirstMeetingIsAFriendDialog () {
        Play.Start();
        Play.Go(Global.SCENE.SHOP);
        Play.Frames(1);
        // A first visit shows the greeting and marks the friend as met in the same frame, while
        // event blocking stays on.
        Assert.Equal("たぬき「いらっしゃいませ！」", Play.Text("friend"));
        Assert.True(Play.User.Friend[(int)Global.FRIEND.TANUKI]);
        Assert.True(Play.MainScript<MainShop>().isEventBlock());
        // After 25 frames the friend dialog has taken over and the scene waits for input, with no
        // OK panel open.
        Play.Frames(25);
        Assert.Equal((int)MainShop.PH.WAIT_INPUT, Play.MainScript<MainShop>().Phase);
        Assert.Null(Engine.Find("dialog/OKPanel"));
        Assert.Equal("たぬきとともだちになりました！", Play.Dialog);
    }

    [Fact]
    public void SpecialFriendsComeOnlyByTheirRules () {
        Play.Start();
        // Seeds Unity's RNG so that 200 draws are repeatable; Choose returns the distinct friend
        // ids, sorted.
        UnityEngine.Random.InitState(1);
        MainShop shop = new GameObject("shop").AddComponent<MainShop>();
        int[] Choose () => Enumerable.Range(0, 200).Select(i => shop.ChooseFriend()).Distinct().OrderBy(f => f).ToArray();
        Play.User.SpecialJunk = new[] { true, true };
        Play.User.Level = 19;
        // At level 19 only friend 4 is drawn, level 39 adds 5, and level 40 adds 6.
        Assert.Equal(new[] { 4 }, Choose());
        Play.User.Level = 39;
        Assert.Equal(new[] { 4, 5 }, Choose());
        Play.User.Level = 40;
        Assert.Equal(new[] { 4, 5, 6 }, Choose());
        // Gokigen 9 removes friend 6 again, so that friend also depends on the mood.
        Play.User.Gokigen = 9;
        Assert.Equal(new[] { 4, 5 }, Choose());
    }

    [Fact]
    public void JunkIsExchangedForKirakiraOnceAVisit () {
        Play.Start();
        Play.User.Junk = new[] { 3, 2, 0, 0, 1 };
        Play.User.Kirakira = 5;
        Play.Go(Global.SCENE.SHOP);
        Play.Frames(25);
        // The expected total implies rates of 1, 3 and 20 for junk slots 0, 1 and 4: 3 + 6 + 20 =
        // 29 added to the starting 5, giving 34.
        Assert.Equal(5 + 3 * 1 + 2 * 3 + 1 * 20, Play.User.Kirakira);
        Assert.Equal("ガラクタを29キラキラと交換しました。", Play.Text("dialog/OKPanel"));
        Assert.Equal(0, Play.User.Junk.Sum());

        Play.Tap("Main", "PanelOFF");
        // Junk added after the exchange stays put for the rest of the visit.
        Play.User.Junk[0] = 5;
        Play.Frames(3);
        Assert.Equal(5, Play.User.Junk[0]);
    }

    [Fact]
    public void BuyingAsksTakesThePriceAndRefusesOwnedRoomsOrTooLittleKirakira () {
        Play.Start();
        Play.User.Kirakira = 100;
        Play.Go(Global.SCENE.SHOP);
        Play.Frames(25);
        // This scene has no fourth card on the second panel.
        Assert.Null(Engine.Find("slidePanels1/Cards3"));
        Play.Tap("slidePanels1/Cards0", "OnClick");
        Assert.Equal("キラキラが足りません", Play.Text("dialog/OKPanel"));

        Play.Tap("Main", "PanelOFF");
        Play.Tap("slidePanels0/Cards0", "OnClick");
        Assert.Equal("カリカリ10KR\nを購入しますか？", Play.Text("dialog/YesNoPanel"));
        // Buy deducts the 10-Kirakira price (100 to 90), adds one item, and records the past
        // purchase.
        Play.Tap("Main", "Buy");
        Assert.Equal((90, 1, true), (Play.User.Kirakira, Play.User.Item[0], Play.User.bPastBuy[0]));
        Assert.Equal("購入しました", Play.Text("dialog/OKPanel"));

        // With plenty of Kirakira, owning item 8 alone is enough to refuse buying that card.
        Play.User.Item[8] = 1;
        Play.User.Kirakira = 1000;
        Play.Tap("slidePanels1/Cards0", "OnClick");
        Assert.Equal("このアイテムは\nすでに持っています", Play.Text("dialog/OKPanel"));
        Play.Tap("Main", "PanelOFF");
        Assert.Null(Engine.Find("dialog/OKPanel"));
        Assert.Equal((int)MainShop.PH.WAIT_INPUT, Play.MainScript<MainShop>().Phase);
    }

    [Fact]
    public void ToolBoxGivesAnOwnedItemToTheCat () {
        Play.Start();
        Play.User.Item[0] = 2;
        Play.Go(Global.SCENE.TOOL);
        // Only owned items get cards, and the room the profile starts with counts as owned, so
        // there is no third card.
        Assert.Equal("カリカリ x2", Play.Text("slidePanel/Cards0"));
        Assert.Equal("ふつうの部屋 x1", Play.Text("slidePanel/Cards1"));
        Assert.Null(Engine.Find("slidePanel/Cards2"));

        Play.Tap("slidePanel/Cards0", "OnClick");
        Assert.Equal("カリカリをすずにゃんにあげますか？", Play.Text("dialog/YesNoPanel"));
        Play.Tap("Main", "UseItem");
        Play.Frames(1);
        Assert.Equal("ROOM", Play.Scene);
        // Feeding uses one of the two items and counts one feeding, and the tool box returns to
        // the room.
        Assert.Equal((1, 1), (Play.User.Item[0], Play.User.FeedingCount));
    }

    [Fact]
    public void ToolBoxRedecoratesInformsAndRefusesWhileWalking () {
        Play.Start();
        Play.User.Item[8] = 1;
        Play.User.Item[11] = 1;
        Play.User.Item[0] = 1;
        Play.Go(Global.SCENE.TOOL);
        // With items 0, 7, 8 and 11 owned, the cards follow index order. Tapping the room already
        // in use opens no prompt.
        Play.Tap("slidePanel/Cards1", "OnClick");
        Assert.Null(Engine.Find("dialog/YesNoPanel"));
        Play.Tap("slidePanel/Cards3", "OnClick");
        Assert.Equal(MItem.Instance.Items[11].Info, Play.Text("dialog/OKPanel"));
        Play.Tap("Main", "PanelOFF");
        // A walk that ends in an hour blocks feeding, but redecorating below still works.
        Play.User.WalkingEndDate = System.DateTime.Now.AddHours(1).ToString();
        Play.Tap("slidePanel/Cards0", "OnClick");
        Assert.Equal("すずにゃんは散歩中です", Play.Text("dialog/OKPanel"));

        Play.Tap("slidePanel/Cards2", "OnClick");
        Assert.Equal("和室に模様替えしますか？", Play.Text("dialog/YesNoPanel"));
        Play.Tap("Main", "UseItem");
        Play.Frames(10);
        // Redecorating renames the room without using up item 8 or counting a feeding.
        Assert.Equal(("和室", 1, 0), (Play.Text("RoomName"), Play.User.Item[8], Play.User.FeedingCount));
    }
}
