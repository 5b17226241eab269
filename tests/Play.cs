using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the player does: a data folder, the title from Scenes.cs, then frames.
/// </summary>
static class Play {

    public static string Dir;

    public static void Start (string dir = null) {
        Engine.Reset();
        Dir = dir ?? Directory.CreateTempSubdirectory("game").FullName;
        Application.persistentDataPath = Dir;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Frames(2);
    }

    /// <summary>Frames of 0.1 s; a scene window opens in 0.5 s.</summary>
    public static void Frames (int count, float deltaTime = 0.1f) {
        for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
    }

    /// <summary>Loads the scene through MScene and waits until its window is open.</summary>
    public static void Go (Global.SCENE scene) {
        Tap("MScene", "LoadScene", ((int)scene).ToString());
        Frames(10);
    }

    public static void Tap (string ob, string method, string arg = null) {
        Engine.SendMessage(ob, method, arg);
        Frames(1);
    }

    public static UserData User => MUser.Instance.Data;
    public static string Scene => Engine.ActiveScene.name;
    public static T MainScript<T> () => Engine.Find("Main").GetComponent<T>();
    public static string Text (string ob) => Engine.Find(ob).GetComponent<Text>().text;
    public static string Dialog => Text("MEvent/DialogOb");
    public static int DialogState => Engine.Find("MEvent/DialogOb").GetComponent<AnimController>().State;
    public static float Volume (SoundController.TYPE type) => MSound.Instance.Controllers[(int)type].GetComponent<AudioSource>().volume;

    /// <summary>Closes the event dialog and waits until MEvent has shown the next one, if any.</summary>
    public static void CloseDialog () {
        Tap("MEvent", "DialogOFF");
        Frames(8);
    }

    /// <summary>What the game logged while the action ran.</summary>
    public static string Log (Action action) {
        var writer = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(stdout); }
        return writer.ToString();
    }
}
