using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EventTests {

    [Fact]
    public void EventDialogsShowOneAtATimeAndOkClosesThem () {
        Play.Start();
        Play.Go(Global.SCENE.ROOM);
        MEvent.Instance.StampReq(Global.STAMP.WALKING);
        Play.Frames(1);
        Assert.Equal("おさんぽスタンプを手に入れました！", Play.Dialog);
        Assert.True(Play.User.Stamp[(int)Global.STAMP.WALKING]);
        Play.CloseDialog();
        Assert.Equal(MEvent.PH.MONITOR, MEvent.Instance.phase);

        // The stamp is already held, so this request adds no dialog ahead of the level dialog. The
        // level dialog must stay through five more frames, and the friend dialog comes only after
        // OK closes it.
        MEvent.Instance.StampReq(Global.STAMP.WALKING);
        // Ten points is enough for the level dialog to read level 1.
        Play.User.Point = 10;
        MEvent.Instance.FirstContactReq("くろ");
        Play.Frames(2);
        Assert.Equal("レベル1になりました！", Play.Dialog);
        Play.Frames(5);
        Assert.Equal("レベル1になりました！", Play.Dialog);
        Play.CloseDialog();
        Assert.Equal("くろとともだちになりました！", Play.Dialog);
    }

    [Fact]
    public void MedalsFollowTheirRulesThenTheAllCompleteDialog () {
        Play.Start();
        Play.Go(Global.SCENE.ROOM);
        UserData user = Play.User;
        // Thirteen presents with 0 to 9 owned, so the one assignment to index 10 below completes
        // them.
        user.Present = Enumerable.Range(0, 13).Select(i => i < 10).ToArray();
        // Actions are in medal index order; each must earn exactly medal i, and no other, before
        // the next runs.
        Action[] rules = {
            () => user.ContinuousLoginCount = Global.ReqLoginMedal,
            () => user.FeedingCount = Global.ReqFeedMedal,
            () => Array.Fill(user.Stamp, true),
            () => user.Present[10] = true,
            () => Array.Fill(user.Friend, true),
            () => user.Level = 50,
        };
        // With no rule met yet, two frames must show no dialog.
        Play.Frames(2);
        Assert.Equal("", Play.Dialog);
        for (int i = 0; i < rules.Length; i++) {
            rules[i]();
            Play.Frames(1);
            Assert.Equal(MItem.Instance.Medal[i].Name + "メダルを手に入れました！", Play.Dialog);
            Assert.True(user.Medal[i]);
            Play.CloseDialog();
        }
        // Earning the six medals grants the medal-of-medals with its own dialog; the all-complete
        // dialog waits until that dialog is closed.
        Assert.True(user.Medal[(int)Global.MEDAL.MEDAL]);
        Assert.Equal("メダルメダルを手に入れました！", Play.Dialog);
        Play.CloseDialog();
        Assert.StartsWith("すべてのメダルを集めました！", Play.Dialog);
    }

    [Fact]
    public void ShareHandsAScreenshotToTheShareSheet () {
        Play.Start();
        string log = Play.Log(() => { Play.Tap("MEvent", "Share"); Play.Frames(1); });
        Assert.Contains("Share: text \"\", url \"\", image " + Play.Dir + "/image.png (1080x1920 PNG)", log);
    }

    [Fact]
    public void VideoRewardAddsKirakira () {
        Play.Start();
        Play.Tap("MEvent", "VideoReward");
        Assert.Equal(Global.VideoReward, Play.User.Kirakira);
    }

    [Fact]
    public void DebugPanelWritesValuesAndItsLabelsFollow () {
        Play.Start();
        Play.User.Level = 3;
        MDebug debug = MDebug.Instance;
        Play.Tap("MDebug", "CanvasON");
        Assert.True(debug.CanvasOb.activeSelf);
        Assert.Equal(3f, debug.sliderLevel.value);

        debug.sliderLevel.value = 7;
        debug.sliderKirakira.value = 500;
        debug.sliderGokigen.value = 4;
        Play.Tap("MDebug", "SetLevel");
        Play.Tap("MDebug", "SetKirakira");
        Play.Tap("MDebug", "SetGokigen");
        Play.Tap("MDebug", "AddPoint", "5");
        Assert.Equal(("7", "500", "4", "5"), (debug.textLevel.text, debug.textKirakira.text, debug.textGokigen.text, debug.textPoint.text));

        Play.Tap("MDebug", "GetMedals");
        Assert.Equal(new[] { true, true, true, true, true, true, false }, Play.User.Medal);
        Play.Tap("MDebug", "CanvasON");
        Assert.False(debug.CanvasOb.activeSelf);
    }

    [Fact]
    public void WallpaperNearestTheScreenIsSavedAndScanned () {
        Play.Start();
        Play.Go(Global.SCENE.SETTING);
        // On iPhone the wallpaper shows no dialog. The finally block restores Android so the rest
        // of this test and other tests still see it.
        Application.platform = RuntimePlatform.IPhonePlayer;
        try { Play.Tap("Main", "GetWallPaper"); Play.Frames(3); }
        finally { Application.platform = RuntimePlatform.Android; }
        Assert.Equal("", Play.Dialog);

        string log = Play.Log(() => { Play.Tap("Main", "GetWallPaper"); Play.Frames(3); });
        string file = Directory.GetFiles(Play.Dir + "/sdcard/DCIM/100ANDRO").Single();
        byte[] png = File.ReadAllBytes(file);
        // In a PNG, the big-endian width and height sit at bytes 16 and 20. A 1080x1920 screen has
        // the same 0.5625 ratio as 360x640.
        Assert.Equal((360, 640), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
        Assert.Contains("MediaScanner: " + file, log);
        Assert.Equal("壁紙を保存しました", Play.Dialog);

        File.Delete(file);
        // At 1536x2048 the ratio is 0.75, so the wallpaper saved must be 480 wide.
        Screen.width = 1536;
        Screen.height = 2048;
        try { Play.Tap("Main", "GetWallPaper"); Play.Frames(3); }
        finally { Screen.width = 1080; Screen.height = 1920; }
        png = File.ReadAllBytes(Directory.GetFiles(Play.Dir + "/sdcard/DCIM/100ANDRO").Single());
        Assert.Equal(480, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
    }

    [Fact]
    public void IosAlbumSaveCopiesThePictureAndDeletesTheTempFileOnSuccess () {
        Play.Start();
        SaveCameraRoll roll = MEvent.Instance.CameraRoll;
        bool called = false;
        // The copy to Album and the callback happen one frame in; the temp file is deleted only on
        // the frame after.
        roll.StartCoroutine(roll.SaveProcessiOS(new Texture2D(4, 4), () => called = true));
        string temp = Directory.GetFiles(Play.Dir, "*.png").Single();
        Play.Frames(1);
        Assert.True(called);
        Assert.True(File.Exists(Play.Dir + "/Album/" + Path.GetFileName(temp)));
        Play.Frames(1);
        Assert.False(File.Exists(temp));
    }

    [Fact]
    public void IosAlbumErrorKeepsTheTempFile () {
        Play.Start();
        // A plain file named Album stands where the album folder would go, so the save fails.
        File.WriteAllText(Play.Dir + "/Album", "");
        SaveCameraRoll roll = MEvent.Instance.CameraRoll;
        roll.StartCoroutine(roll.SaveProcessiOS(new Texture2D(4, 4), () => { }));
        string temp = Directory.GetFiles(Play.Dir, "*.png").Single();
        Assert.Contains("An Error Occured", Play.Log(() => Play.Frames(2)));
        Assert.True(File.Exists(temp));
    }
}
