/*
 * Builds each scene's object tree in code and registers the builders with the engine, so loading
 * an index runs the matching builder. Only the title builder creates the managers, and later
 * scenes reach them through SingletonMonoBehaviour.Instance, so the title has to load first, as
 * Program does with scene 0. The Shop and Tool builders read MItem's item list while building, so
 * they depend on the JSON that the title loaded.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: one builder per scene, registered in Global.SCENE order. Each creates the scene's
/// objects and sets their fields as the engine's inspector would. The object holding a scene's
/// Main* is named Main; a manager's object is named after its class; any other object after the
/// field that finds it.
/// </summary>
public static class Scenes {

    public static void Register () {
        // This array is indexed by the Global.SCENE value, so its order must follow the enum, and
        // a scene with no entry here throws IndexOutOfRangeException in the loop.
        Action[] builders = { Title, PlayerInfo, Room, Walking, Shop, Tool, Setting, Book };
        foreach (Global.SCENE scene in Enum.GetValues(typeof(Global.SCENE))) {
            // Each scene is named after its enum member, so index 2 is ROOM.
            Engine.RegisterScene((int)scene, scene.ToString(), builders[(int)scene]);
        }
    }

    static GameObject Ob (string name, GameObject parent = null) {
        GameObject ob = new GameObject(name);
        if (parent != null) {
            // Parenting makes the child appear under its parent in the object path that Show
            // prints.
            ob.transform.parent = parent.transform;
        }
        return ob;
    }

    static T Add<T> (string name, GameObject parent = null) where T : Component {
        return Ob(name, parent).AddComponent<T>();
    }

    /// <summary>An object showing a blank picture of its own name.</summary>
    static GameObject Art (string name, GameObject parent = null) {
        GameObject ob = Ob(name, parent);
        // The sprite carries the object's name, which is what Show prints for an image.
        ob.AddComponent<Image>().sprite = new Sprite(name);
        return ob;
    }

    /// <summary>
    /// Pair("TitleBGM", "ON", "OFF") gives two sprites named "TitleBGM ON" and "TitleBGM OFF", in
    /// that order.
    /// </summary>
    static Sprite[] Pair (string name, string first, string second) {
        return new Sprite[] { new Sprite(name + " " + first), new Sprite(name + " " + second) };
    }

    /// <summary>The managers keep themselves across scenes; when the title comes again, the new set destroys itself.</summary>
    static void Managers () {
        Ob("MUser").AddComponent<MUser>();
        MItem item = Ob("MItem").AddComponent<MItem>();
        // Fills the MItem component's fields from Data/MItem.json next to the program, and a
        // missing file makes this line throw.
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "MItem.json")), item);

        MEvent ev = Ob("MEvent").AddComponent<MEvent>();
        ev.DialogOb = Ob("DialogOb", ev.gameObject);
        // The EventDialog and its Text share DialogOb, and nothing here adds the AnimController
        // that Open uses.
        ev.DialogOb.AddComponent<EventDialog>().Message = ev.DialogOb.AddComponent<Text>();
        ev.CameraRoll = Add<SaveCameraRoll>("CameraRoll", ev.gameObject);
        ev.Wallpapers = new Texture2D[] { new Texture2D(360, 640), new Texture2D(480, 640), new Texture2D(360, 780) };

        // This AnimController is the scene window that SceneWindowOpen sets and WaitWindow polls.
        Ob("MScene").AddComponent<MScene>().gameObject.AddComponent<AnimController>();

        MSound sound = Ob("MSound").AddComponent<MSound>();
        // One clip is made per Global.SOUND name and named after it, so Clips[(int)SOUND] lines up
        // with the enum.
        sound.Clips = Array.ConvertAll(Enum.GetNames(typeof(Global.SOUND)), name => new AudioClip(name));
        sound.Controllers = new SoundController[2];
        foreach (SoundController.TYPE type in Enum.GetValues(typeof(SoundController.TYPE))) {
            // Each controller sits on its own child named after its type and is stored at index
            // (int)type, so every TYPE value must fit the array's length of two.
            sound.Controllers[(int)type] = Add<SoundController>(type.ToString(), sound.gameObject);
            sound.Controllers[(int)type].Type = type;
        }

        Ob("MWebLink").AddComponent<MWebLink>();
        Ob("MWebRequest").AddComponent<MWebRequest>();

        MDebug debug = Ob("MDebug").AddComponent<MDebug>();
        debug.CanvasOb = Ob("CanvasOb", debug.gameObject);
        // The debug canvas starts hidden, with its sliders and texts built inside it.
        debug.CanvasOb.SetActive(false);
        debug.sliderLevel = Add<Slider>("sliderLevel", debug.CanvasOb);
        debug.sliderKirakira = Add<Slider>("sliderKirakira", debug.CanvasOb);
        debug.sliderGokigen = Add<Slider>("sliderGokigen", debug.CanvasOb);
        debug.textLevel = Add<Text>("textLevel", debug.CanvasOb);
        debug.textKirakira = Add<Text>("textKirakira", debug.CanvasOb);
        debug.textGokigen = Add<Text>("textGokigen", debug.CanvasOb);
        debug.textPoint = Add<Text>("textPoint", debug.CanvasOb);
    }

    static void Title () {
        Managers();
        Ob("Main").AddComponent<MainTitle>();
        foreach (SoundController.TYPE type in Enum.GetValues(typeof(SoundController.TYPE))) {
            // One toggle is made per sound channel, named Title plus the type, and its two sprites
            // are the ON and OFF looks.
            TitleSoundButton button = Art("Title" + type).AddComponent<TitleSoundButton>();
            button.type = type;
            button.sprite = Pair(button.name, "ON", "OFF");
        }
    }

    static void PlayerInfo () {
        MainPlayerInfo main = Ob("Main").AddComponent<MainPlayerInfo>();
        main.NameInput = Add<InputField>("NameInput");
        main.BirthdayInput = Add<InputField>("BirthdayInput");
    }

    static void Room () {
        MainRoom main = Ob("Main").AddComponent<MainRoom>();
        main.Suzu = Art("Suzu");
        main.RoomName = Add<Text>("RoomName");
        MainRoomFriend roomFriend = main.gameObject.AddComponent<MainRoomFriend>();
        // The room's visiting friend is set to MIKE here.
        roomFriend.type = Global.FRIEND.MIKE;
        roomFriend.friend = Add<Text>("friend").gameObject.AddComponent<RoomFriend>();
        // The friend starts at the door, so its first Appear begins at the same place; from x -600
        // to 200 it covers 800 units in MoveTime.
        roomFriend.friend.DoorPos = roomFriend.friend.transform.position = new Vector3(-600f, 0f, 0f);
        roomFriend.friend.RoomPos = new Vector3(200f, 0f, 0f);
    }

    static void Walking () {
        MainWalking main = Ob("Main").AddComponent<MainWalking>();
        main.walkSuzu = Art("walkSuzu");
        main.walkSuzu.AddComponent<AnimController>();
        main.dialog = Art("dialog");
        main.dialog.AddComponent<AnimController>();
        main.canvas = Add<WalkingCanvas>("canvas");
        main.canvas.LeftTime = Add<Text>("LeftTime", main.canvas.gameObject);
        // ScrollBg gets no RawImage here, and ImageUVScroll's RequireComponent is what gives it
        // one.
        main.canvas.ScrollBg = Add<ImageUVScroll>("ScrollBg", main.canvas.gameObject).gameObject;
    }

    static Dialog NewDialog () {
        Dialog dialog = Add<Dialog>("dialog");
        dialog.OKText = Add<Text>("OKPanel", dialog.gameObject);
        // Each panel object is its own Text, so hiding a panel also hides its message.
        dialog.OKPanelOb = dialog.OKText.gameObject;
        dialog.YesNoText = Add<Text>("YesNoPanel", dialog.gameObject);
        dialog.YesNoPanelOb = dialog.YesNoText.gameObject;
        // Both panels start hidden until the scene opens one.
        dialog.PanelOFF();
        return dialog;
    }

    static SlidePanel NewPanel<T> (string name, int cards) where T : Component {
        SlidePanel panel = Add<SlidePanel>(name);
        for (int i = 0; i < cards; i++) {
            // Each card is a Text named Cards0, Cards1 and so on, with the card script T beside
            // it; that script's Initialise writes the card label into this Text.
            GameObject card = Add<Text>("Cards" + i, panel.gameObject).gameObject;
            card.AddComponent<T>();
            panel.Cards.Add(card);
        }
        return panel;
    }

    static void Shop () {
        MainShop main = Ob("Main").AddComponent<MainShop>();
        main.dialog = NewDialog();
        main.friend = Add<ShopFriend>("friend");
        main.friend.Message = main.friend.gameObject.AddComponent<Text>();
        main.friend.main = main;
        Item[] items = SingletonMonoBehaviour<MItem>.Instance.Items;
        // This makes one panel per Item.TYPE index, holding as many cards as there are items of
        // that type, so four FOOD items give slidePanels0 four cards. It relies on MainShop
        // already holding an allocated slidePanels array.
        for (int type = 0; type < main.slidePanels.Length; type++) {
            main.slidePanels[type] = NewPanel<ItemShop>("slidePanels" + type, Array.FindAll(items, item => (int)item.Type == type).Length);
        }
    }

    static void Tool () {
        MainTool main = Ob("Main").AddComponent<MainTool>();
        main.dialog = NewDialog();
        // The tool panel gets one card for every item, whatever its type.
        main.slidePanel = NewPanel<ItemTool>("slidePanel", SingletonMonoBehaviour<MItem>.Instance.Items.Length);
    }

    static ButtonGroup NewGroup (string name, GameObject parent) {
        ButtonGroup group = Add<ButtonGroup>(name, parent);
        // The two marks match the two choices, 0 and 1, that ButtonGroup.Select switches between.
        group.Marks = new Image[] { Art("Marks0", group.gameObject).GetComponent<Image>(), Art("Marks1", group.gameObject).GetComponent<Image>() };
        return group;
    }

    static void Setting () {
        MainSetting main = Ob("Main").AddComponent<MainSetting>();
        main.dialog = Add<SettingDialog>("dialog");
        SettingCanvas canvas = Add<SettingCanvas>("SettingCanvas");
        canvas.WallpaperButton = Art("WallpaperButton", canvas.gameObject);
        canvas.groupBGM = NewGroup("groupBGM", canvas.gameObject);
        canvas.groupSE = NewGroup("groupSE", canvas.gameObject);
        foreach (SoundController.TYPE type in Enum.GetValues(typeof(SoundController.TYPE))) {
            foreach (SettingSoundButton.TYPE onoff in Enum.GetValues(typeof(SettingSoundButton.TYPE))) {
                // One button is made for each channel and each SettingSoundButton.TYPE, named with
                // the channel followed by the on/off value, and its sprite pair is lit then dim.
                SettingSoundButton button = Art(type.ToString() + onoff, canvas.gameObject).AddComponent<SettingSoundButton>();
                button.type = type;
                button.onoff = onoff;
                button.sprite = Pair(button.name, "lit", "dim");
            }
        }
    }

    static void Book () {
        MainBook main = Ob("Main").AddComponent<MainBook>();
        // There is one slot per Global.MEDAL value, in enum order, which matches how MainBook
        // indexes UserData.Medal.
        main.Medals = new ItemMedal[Enum.GetValues(typeof(Global.MEDAL)).Length];
        for (int i = 0; i < main.Medals.Length; i++) {
            main.Medals[i] = Art("Medals" + i).AddComponent<ItemMedal>();
            main.Medals[i].sprites = Pair("Medal" + i, "not earned", "earned");
            // Nothing here keeps a reference to the badge, so only its MedalType ties it to a
            // medal.
            Art("BookCompBadges" + i).AddComponent<BookCompBadge>().MedalType = (Global.MEDAL)i;
        }
    }
}
