/*
 * Covers the title flow, player registration, saving the profile, scene music and item lookups by
 * name. Play.Start(Play.Dir) reloads from the directory an earlier Play.Start wrote, which lets a
 * test check what was saved. Saving happens when OnApplicationFocus(false) is broadcast, as a
 * focus loss would trigger it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests {

    [Fact]
    public void GameStartGoesToPlayerInfoOnTheFirstGameThenToTheRoom () {
        Play.Start();
        // A level-up flag raised on the title brings no dialog within 10 frames.
        MEvent.Instance.bLevelUp = true;
        Play.Frames(10);
        Assert.True(Play.User.bReturn);
        Assert.Equal((int)BGM_Type.TITLE, MSound.Instance.Controllers[(int)SoundController.TYPE.BGM].LastClip);
        Assert.Equal("", Play.Dialog);

        Play.Tap("Main", "GameStart");
        Assert.Equal("PLAYERINFO", Play.Scene);
        Play.User.bFirstGame = false;
        Play.Go(Global.SCENE.TITLE);
        // Going back to the title must not create a second MUser object.
        Assert.Single(Engine.Objects, o => o.name == "MUser");
        Play.Tap("Main", "GameStart");
        Assert.Equal("ROOM", Play.Scene);
    }

    [Fact]
    public void TitleSoundButtonsFlipTheirChannel () {
        Play.Start();
        // On the title, one tap flips BGM off; a second tap after SE turns it back on, unlike the
        // setting scene's buttons, which force a state.
        Play.Tap("TitleBGM", "OnClick");
        Assert.False(Play.User.BGM);
        Assert.Equal("TitleBGM OFF", Engine.Find("TitleBGM").GetComponent<Image>().sprite.name);
        Assert.Equal(0f, Play.Volume(SoundController.TYPE.BGM));
        Assert.Equal(1f, Play.Volume(SoundController.TYPE.SE));

        Play.Tap("TitleSE", "OnClick");
        Play.Tap("TitleBGM", "OnClick");
        Assert.Equal(0f, Play.Volume(SoundController.TYPE.SE));
        Assert.Equal(1f, Play.Volume(SoundController.TYPE.BGM));
        Assert.Equal("TitleBGM ON", Engine.Find("TitleBGM").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void WebLinksOpenTheStickerShop () {
        Play.Start();
        // Both the title and the setting scene log the same link through OpenURL.
        Assert.Contains("OpenURL: https://stickershop.example/author/0000", Play.Log(() => Play.Tap("Main", "OpenWebLink")));
        Play.Go(Global.SCENE.SETTING);
        Assert.Contains("OpenURL: https://stickershop.example/author/0000", Play.Log(() => Play.Tap("Main", "OpenWebLink")));
    }

    [Fact]
    public void PlayerInfoStoresNameAndBirthdayAndStaysOnBadInput () {
        Play.Start();
        Play.Go(Global.SCENE.PLAYERINFO);
        // A missing name, and then a date that will not parse, each keep the player on this scene.
        Engine.Find("BirthdayInput").GetComponent<InputField>().text = "2000/05/05";
        Play.Tap("Main", "Decide");
        Assert.Equal("PLAYERINFO", Play.Scene);
        Engine.Find("NameInput").GetComponent<InputField>().text = "たま";
        Engine.Find("BirthdayInput").GetComponent<InputField>().text = "not a date";
        Play.Tap("Main", "Decide");
        Assert.Equal("PLAYERINFO", Play.Scene);

        Engine.Find("BirthdayInput").GetComponent<InputField>().text = "2000/05/05";
        Play.Tap("Main", "Decide");
        Assert.Equal("ROOM", Play.Scene);
        Assert.Equal("たま", Play.User.Name);
        // The birthday is checked by parsing the stored string, not by comparing the text.
        Assert.Equal(new DateTime(2000, 5, 5), DateTime.Parse(Play.User.Birthday));
        Assert.False(Play.User.bFirstGame);
    }

    [Fact]
    public void ProfileIsNewWhenMissingAndSavedWhenFocusIsLost () {
        Play.Start();
        // A new profile starts as a first game and holds one of item 7.
        Assert.True(Play.User.bFirstGame);
        Assert.Equal(1, Play.User.Item[7]);
        Play.User.Name = "たま";
        Play.User.Junk[2] = 4;
        Engine.Broadcast("OnApplicationFocus", false);
        // A lost focus writes UserData.txt under Play.Dir, which the reload below reads back.
        Assert.True(File.Exists(Play.Dir + "/Data/UserData.txt"));

        Play.Start(Play.Dir);
        Assert.Equal("たま", Play.User.Name);
        Assert.Equal(4, Play.User.Junk[2]);
    }

    [Fact]
    public void EachSceneLoopsItsBgmAndTheSameOneIsNotRestarted () {
        Play.Start();
        Play.User.SE = false;
        Play.Go(Global.SCENE.SETTING);
        SoundController bgm = MSound.Instance.Controllers[(int)SoundController.TYPE.BGM];
        AudioSource source = bgm.GetComponent<AudioSource>();
        Assert.Equal((int)BGM_Type.OPTION, bgm.LastClip);
        Assert.Equal("BGM_OPTION", source.clip.name);
        Assert.True(source.loop && source.isPlaying);

        // Clearing the clip shows whether TOOL restarts the music: it stays null, so TOOL keeps
        // the same BGM as SETTING.
        source.clip = null;
        Play.Go(Global.SCENE.TOOL);
        Assert.Null(source.clip);
        Play.Go(Global.SCENE.SHOP);
        Assert.Equal("BGM_SHOP", source.clip.name);

        Engine.Broadcast("OnApplicationFocus", false);
        Play.Start(Play.Dir);
        Play.Frames(1);
        // The SE=false setting survived the save and reload, so SE starts muted while BGM plays at
        // full volume.
        Assert.Equal(0f, Play.Volume(SoundController.TYPE.SE));
        Assert.Equal(1f, Play.Volume(SoundController.TYPE.BGM));
    }

    [Fact]
    public void ItemLookupsGoByName () {
        Play.Start();
        MItem items = MItem.Instance;
        // Index matches an item by name alone, returning -1 when none matches, and GetItem returns
        // null in that case.
        Assert.Equal(8, items.Index(new Item { Name = "和室" }));
        Assert.Equal(-1, items.Index(new Item { Name = "なにか" }));
        Assert.Equal(500, items.GetItem("和室").Price);
        Assert.Null(items.GetItem("なにか"));
    }
}
