// The player: the host's part. It sets the data folder, loads the title and runs frames at 30 a second,
// reading commands from standard input; each command is followed by one frame.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Each frame advances time by 1/30 s, about 0.0333; the wait command sleeps (int)(33.33) = 33 ms
// per frame.
const float FrameTime = 1f / 30f;
// The first argument is the data folder, and a folder named save under the current directory is
// used when none is given; it is made absolute here.
Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
// Scenes have to be registered before build index 0 (the title) is loaded, and one frame then runs
// so the title has updated once before the first command is read.
Scenes.Register();
SceneManager.LoadScene(0);
Engine.Frame(FrameTime);

string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    // The line is split into at most four words, so a tap's ARG keeps its spaces as the fourth
    // word; repeated spaces are dropped, and a blank line gives no words, so FirstOrDefault
    // returns null.
    string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case "tap":
                Engine.SendMessage(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "type":
                // The raw line is split again into three parts so the text keeps its spaces; "type
                // NameInput Mi ke" gives "Mi ke", and "type NameInput" alone throws
                // IndexOutOfRangeException, which the catch below prints.
                string text = line.Trim().Split(' ', 3)[2];
                GameObject target = Engine.Find(words[1]);
                // A slider takes the text as a number; an object with neither component ends in a
                // NullReferenceException, which is caught below.
                if (target.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(text);
                else target.GetComponent<InputField>().text = text;
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // The bound is parsed again on each pass; wait 1 runs about 30 frames with a sleep
                // after each, so it roughly keeps real time, and continue skips the shared frame
                // at the end.
                for (float t = 0; t < float.Parse(words[1]); t += FrameTime)
                {
                    Engine.Frame(FrameTime);
                    Thread.Sleep((int)(FrameTime * 1000));
                }
                continue;
            case "show":
                Show();
                continue;
            case null:
                continue;
            default:
                // Unknown commands print the usage and, like show and blank lines, do not advance
                // a frame.
                Console.WriteLine("commands: tap OBJECT METHOD [ARG], type OBJECT TEXT, key KEY, wait SECONDS, show, quit");
                continue;
        }
    }
    catch (Exception e) when (e is ArgumentException || e is NullReferenceException || e is FormatException || e is IndexOutOfRangeException)
    {
        // Bad arguments (unknown object or key, a bad number, too few words) are reported, and the
        // frame below still runs.
        Console.WriteLine("? " + e.Message);
    }
    // Only tap, type, key and failed commands reach here, so each is followed by exactly one
    // frame.
    Engine.Frame(FrameTime);
}
// On quit or at the end of input, every object is sent OnApplicationFocus(false), as when the app
// loses focus.
Engine.Broadcast("OnApplicationFocus", false);

static void Show()
{
    Console.WriteLine("scene " + Engine.ActiveScene.name);
    foreach (GameObject o in Engine.Objects)
    {
        // Builds one line per object from the UI parts it carries; newlines in text are escaped so
        // each object stays on a single output line.
        string shown = "";
        if (o.GetComponent<Text>() is Text text) shown += $" text \"{text.text.Replace("\n", "\\n")}\"";
        if (o.GetComponent<InputField>() is InputField input) shown += $" input \"{input.text}\"";
        if (o.GetComponent<Slider>() is Slider slider) shown += $" slider {slider.value}";
        if (o.GetComponent<Image>() is Image image) shown += $" image {image.sprite?.name}{(image.enabled ? "" : " (hidden)")}";
        if (o.GetComponent<AudioSource>() is AudioSource sound) shown += $" sound {sound.clip?.name} volume {sound.volume}";
        // An animation is shown as playing while its countdown has not run out.
        if (o.GetComponent<AnimBase>() is AnimBase anim) shown += $" anim {anim.State}{(anim.isStateIdle() ? "" : " playing")}";
        Console.WriteLine("  " + Engine.PathOf(o) + shown);
    }
}
