using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RoomTests {

    [Fact]
    public void RoomTakesTheGivenItemShowsItsNameAndStartsAWalk () {
        Play.Start();
        // With a pending level-up, entering the room must open the level dialog.
        MEvent.Instance.bLevelUp = true;
        MUser.Instance.bUseItem = true;
        MUser.Instance.useItem = MItem.Instance.Items[0];
        Play.Go(Global.SCENE.ROOM);
        Assert.Equal(1, Play.User.FeedingCount);
        Assert.Equal("ふつうの部屋", Play.Text("RoomName"));
        Assert.NotNull(Engine.Find("Suzu"));
        Assert.Equal((int)Global.EVENT_DIALOG.LEVEL, Play.DialogState);

        MUser.Instance.bUseItem = true;
        // Item 8 is a room, so using it must not raise the feeding count.
        MUser.Instance.useItem = MItem.Instance.Items[8];
        Play.Go(Global.SCENE.ROOM);
        Assert.Equal(1, Play.User.FeedingCount);

        Play.Tap("Main", "WalkingStart", "1");
        Assert.Equal("WALKING", Play.Scene);
        Assert.Equal(1, Play.User.WalkingMode);
        // One hour ahead, with a minute of slack for time spent in the test.
        Assert.InRange(DateTime.Parse(Play.User.WalkingEndDate) - DateTime.Now, TimeSpan.FromMinutes(59), TimeSpan.FromMinutes(60));
        Play.Go(Global.SCENE.ROOM);
        // While walking, the cat is not in the room.
        Assert.Null(Engine.Find("Suzu"));
    }

    [Fact]
    public void WalkingCountsDownAndQuittingGivesNoJunk () {
        Play.Start();
        // Default ToString drops fractions of a second, so the regex allows the display to read 0
        // to 3 seconds lower.
        Play.User.WalkingEndDate = DateTime.Now.AddHours(1).AddMinutes(2).AddSeconds(3).ToString();
        Play.Go(Global.SCENE.WALKING);
        Assert.Matches(new Regex("^01:02:0[0-3]$"), Play.Text("canvas/LeftTime"));

        Play.Tap("Main", "QuitMenuON");
        Assert.Equal((int)Global.WALKING_DIALOG.QUIT, Engine.Find("dialog").GetComponent<AnimController>().State);
        Assert.True(Play.MainScript<MainWalking>().isEventBlock());
        string endDate = Play.User.WalkingEndDate;
        // Round-trip "o" format checks that this form parses too; a past end date clamps to
        // 00:00.00.
        Play.User.WalkingEndDate = DateTime.Now.AddMinutes(-1).ToString("o");
        Play.Frames(1);
        Assert.Equal("00:00.00", Play.Text("canvas/LeftTime"));
        // The end date is restored so quitting takes the quit path, not the finished-walk path.
        Play.User.WalkingEndDate = endDate;
        Play.Tap("Main", "QuitMenuOFF");
        Assert.Equal((int)Global.WALKING_DIALOG.NOMAL, Engine.Find("dialog").GetComponent<AnimController>().State);
        Play.Tap("Main", "WalkingQuit");
        Play.Frames(10);
        Assert.Equal("ROOM", Play.Scene);
        Assert.Equal("", Play.User.WalkingEndDate);
        Assert.Equal(0, Play.User.Junk.Sum());
        Assert.Equal("", Play.Dialog);
    }

    [Fact]
    public void WalkEndShowsTheResultThenTheRoomWithTheCatAndTheReward () {
        Play.Start();
        Play.User.WalkingEndDate = DateTime.Now.AddSeconds(-1).ToString();
        Play.Tap("MScene", "LoadScene", ((int)Global.SCENE.WALKING).ToString());
        // Waits at most 20 frames for FINISH.
        for (int i = 0; i < 20 && Play.MainScript<MainWalking>().Phase != (int)MainWalking.PH.FINISH; i++) Play.Frames(1);
        Assert.Equal((int)Global.WALK_SUZU.RESULT, Engine.Find("walkSuzu").GetComponent<AnimController>().State);
        Assert.Equal((int)Global.WALKING_DIALOG.COMP, Engine.Find("dialog").GetComponent<AnimController>().State);
        Assert.False(Engine.Find("canvas/ScrollBg").GetComponent<ImageUVScroll>().enabled);

        Play.Frames(20);
        Assert.Equal("ROOM", Play.Scene);
        Assert.NotNull(Engine.Find("Suzu"));
        Assert.StartsWith("おさんぽから帰ってきました！", Play.Dialog);
        // Mode 0 gives 1 or 2 junk, as in the table below.
        Assert.InRange(Play.User.Junk.Sum(), 1, 2);
        Assert.Equal("", Play.User.WalkingEndDate);
    }

    [Fact]
    public void WalkEndInAnotherSceneGivesTheRewardThere () {
        Play.Start();
        Play.User.WalkingEndDate = DateTime.Now.AddSeconds(-1).ToString();
        Play.Go(Global.SCENE.SHOP);
        Play.Frames(25);
        Assert.StartsWith("おさんぽから帰ってきました！", Play.Dialog);
        Assert.Equal("", Play.User.WalkingEndDate);
    }

    [Fact]
    public void RewardCountsFollowTheModeAndOnlyUnlockedJunkIsFound () {
        Play.Start();
        // Junk count range for each walking mode. At the starting level only kind 0 is found, so
        // all junk lands in index 0.
        foreach (var (mode, least, most) in new[] { (0, 1, 2), (1, 2, 3), (2, 6, 8) }) {
            Play.User.Junk = new int[5];
            Play.User.WalkingMode = mode;
            MEvent.Instance.WalkingReward();
            Assert.InRange(Play.User.Junk[0], least, most);
            Assert.Equal(Play.User.Junk[0], Play.User.Junk.Sum());
        }

        // At level 30 more kinds unlock; found lines must list them in the order of MItem.Junks.
        Play.User.Level = 30;
        for (int i = 0; i < 10; i++) {
            MEvent.Instance.WalkingReward();
            string[] found = Play.Dialog.Split('\n').Where(l => l.EndsWith("を拾ってきました。")).ToArray();
            int[] order = found.Select(l => Array.FindIndex(MItem.Instance.Junks, j => l.StartsWith(j.Name))).ToArray();
            Assert.Equal(order.OrderBy(o => o), order);
        }
    }

    [Fact]
    public void SpecialJunkGivesItsToolAndCutsTheRewardToFour () {
        Play.Start();
        // Chance 1 forces the special junk, which gives tool item 11 and caps the junk at 4.
        MItem.Instance.SpecialJunks[0].Chance = 1f;
        Play.User.Level = 10;
        Play.User.WalkingMode = 2;
        MEvent.Instance.WalkingReward();
        Assert.True(Play.User.SpecialJunk[0]);
        Assert.Equal(1, Play.User.Item[11]);
        Assert.InRange(Play.User.Junk.Sum(), 1, 4);
        Assert.Contains("なんとふしぎな石を見つけました！", Play.Dialog);

        Play.User.Junk = new int[5];
        // Chance is still 1, yet the count is back to 6 to 8, so a special junk already owned is
        // not found again.
        MEvent.Instance.WalkingReward();
        Assert.InRange(Play.User.Junk.Sum(), 6, 8);
    }

    [Fact]
    public void SpaceBringsTheRoomFriendIn () {
        Play.Start();
        Play.Go(Global.SCENE.ROOM);
        Engine.PressKey(KeyCode.Space);
        Play.Frames(1);
        Assert.Equal("みけ", Play.Text("friend"));
        Play.Frames(15);
        Assert.Equal(200f, Engine.Find("friend").transform.position.x);
    }

    [Fact]
    public void PositionMovesReachTheTargetInTimeAndSnap () {
        Play.Start();
        PositionControler mover = new GameObject("mover").AddComponent<PositionControler>();
        Play.Frames(1);
        // Ten frames leave it near 9 of 10 and still syncing. Two more must snap exactly to the
        // target position and scale and end the sync.
        mover.Move(new Vector3(10f, 0f, 0f), new Vector3(2f, 2f, 2f), 1f);
        Play.Frames(10);
        Assert.InRange(mover.transform.position.x, 8.9f, 9.1f);
        Assert.True(mover.isSyncTransform());
        Play.Frames(2);
        Assert.Equal(10f, mover.transform.position.x);
        Assert.Equal(2f, mover.transform.localScale.y);
        Assert.False(mover.isSyncTransform());

        // The coroutine form must also end exactly on its target.
        mover.StartCoroutine(mover.CoMove(new Vector3(0f, 5f, 0f), new Vector3(1f, 1f, 1f), 0.5f));
        Play.Frames(7);
        Assert.Equal((0f, 5f, 1f), (mover.transform.position.x, mover.transform.position.y, mover.transform.localScale.x));
    }
}
