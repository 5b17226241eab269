/*
 * Drives the setting, medal book and web request scenes through the shared Play harness and checks
 * what they change. Each test starts a fresh game with Play.Start, moves between scenes with
 * Play.Go, and advances time with Play.Frames. The harness simulates button presses with Play.Tap,
 * and the tests read scene objects back through Engine.Find.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class SettingTests {

    /// <summary>
    /// Reports whether the mark image for one option of a radio group is shown; option 0 is the ON
    /// mark and option 1 the OFF mark in the sound tests below.
    /// </summary>
    static bool Marked (string group, int option) => Engine.Find("SettingCanvas/" + group + "/Marks" + option).GetComponent<Image>().enabled;

    [Fact]
    public void SoundButtonsForceTheirChannelAndTheGroupsMarkTheState () {
        Play.Start();
        Play.Go(Global.SCENE.SETTING);
        Assert.Null(Engine.Find("SettingCanvas/WallpaperButton"));
        Assert.True(Marked("groupBGM", 0) && !Marked("groupBGM", 1));
        // The second OFF tap must leave BGM off, so these buttons set their channel rather than
        // toggling it.
        Play.Tap("BGMOFF", "OnClick");
        Play.Tap("BGMOFF", "OnClick");
        Assert.False(Play.User.BGM);
        Assert.Equal(0f, Play.Volume(SoundController.TYPE.BGM));
        Assert.Equal("BGMOFF dim", Engine.Find("SettingCanvas/BGMOFF").GetComponent<Image>().sprite.name);
        Play.Tap("SEOFF", "OnClick");
        Play.Tap("BGMON", "OnClick");
        // SE stays at volume 0 while BGM returns to 1, so each button affects only its own
        // channel.
        Assert.Equal((1f, 0f), (Play.Volume(SoundController.TYPE.BGM), Play.Volume(SoundController.TYPE.SE)));

        // The wallpaper button is built only once this medal is earned, and it appears only after
        // the scene is entered again.
        Play.User.Medal[(int)Global.MEDAL.MEDAL] = true;
        Play.Go(Global.SCENE.SETTING);
        Assert.NotNull(Engine.Find("SettingCanvas/WallpaperButton"));
        Assert.True(Marked("groupSE", 1) && !Marked("groupSE", 0));
    }

    [Fact]
    public void BackGoesToTheTitleOrByChanceToTheRoom () {
        Play.Start();
        Play.Go(Global.SCENE.SETTING);
        // At the starting level, 100 tries never trigger the room event, so leaving always goes to
        // the title.
        for (int i = 0; i < 100; i++) Play.MainScript<MainSetting>().DronChanceTitle();
        Assert.False(MEvent.Instance.bDron);
        Play.Frames(1);
        Assert.Equal("TITLE", Play.Scene);

        Play.User.Level = Global.DronLevel;
        Play.Go(Global.SCENE.SETTING);
        // At DronLevel the chance is random, so this loop retries up to 200 times and stops as
        // soon as the flag is set.
        for (int i = 0; i < 200 && !MEvent.Instance.bDron; i++) Play.MainScript<MainSetting>().DronChanceTitle();
        Play.Frames(1);
        Assert.Equal("ROOM", Play.Scene);
    }

    [Fact]
    public void MedalBookShowsEachMedalEarnedOrNot () {
        Play.Start();
        // Only medal 2 is earned, so slot 2 shows the earned sprite and badge and slot 0 shows
        // neither.
        Play.User.Medal[2] = true;
        Play.Go(Global.SCENE.BOOK);
        Assert.Equal("Medal2 earned", Engine.Find("Medals2").GetComponent<Image>().sprite.name);
        Assert.Equal("Medal0 not earned", Engine.Find("Medals0").GetComponent<Image>().sprite.name);
        Assert.True(Engine.Find("BookCompBadges2").GetComponent<Image>().enabled);
        Assert.False(Engine.Find("BookCompBadges0").GetComponent<Image>().enabled);
    }

    [Fact]
    public void WebRequestsCallBackOnSuccessAndOnlyLogAnError () {
        // Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
        // HttpListener can take that port.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
        port.Stop();
        using var server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        byte[] png = new Texture2D(2, 3).EncodeToPNG();
        // Serves "hello" for /text, a 404 for /missing, and the 2x3 PNG for any other path, until
        // the server stops.
        Task.Run(() => {
            while (server.IsListening) {
                HttpListenerContext context = server.GetContext();
                byte[] body = context.Request.Url.AbsolutePath == "/text" ? "hello"u8.ToArray() : png;
                context.Response.StatusCode = context.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                context.Response.OutputStream.Write(body);
                context.Response.Close();
            }
        });

        Play.Start();
        MWebRequest web = MWebRequest.Instance;
        string text = null, viaRequest = null, missing = null;
        Texture texture = null;
        var log = new System.IO.StringWriter();
        System.IO.TextWriter stdout = Console.Out;
        // Console output is captured because a failed request is expected only to log, never to
        // call its callback.
        Console.SetOut(log);
        web.StartCoroutine(web.GetRequest((string s) => text = s, url + "text"));
        web.StartCoroutine(web.GetRequest((UnityWebRequest www) => viaRequest = www.downloadHandler.text, url + "text"));
        web.StartCoroutine(web.GetTextureRequest(t => texture = t, url + "image.png"));
        web.StartCoroutine(web.GetRequest((string s) => missing = s, url + "missing"));
        // Polls for up to about 5 seconds, in 10 ms sleeps, and pumps a frame each time so the
        // coroutines can finish.
        for (int i = 0; i < 500 && (text == null || viaRequest == null || texture == null || !log.ToString().Contains("404")); i++) {
            Thread.Sleep(10);
            Play.Frames(1);
        }
        Console.SetOut(stdout);
        Assert.Equal(("hello", "hello"), (text, viaRequest));
        Assert.Equal((2, 3), (texture.width, texture.height));
        // The string callback for the 404 request must not run, so missing stays null.
        Assert.Null(missing);
        Assert.Contains("HTTP/1.1 404 Not Found", log.ToString());
        server.Stop();
    }
}
