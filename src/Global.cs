
/// <summary>
/// Holds the game's shared enums and tuning constants. Several enums are used as array indexes
/// elsewhere, so their order must match those arrays, and a SCENE value is the build index that
/// LoadScene takes.
/// </summary>
public class Global {

    /// <summary>Build order of the scenes.</summary>
    public enum SCENE {
        /// <summary>
        /// Scenes.Register indexes its builder array by this value, so a new scene needs a builder
        /// at the same position.
        /// </summary>
        TITLE,
        PLAYERINFO,
        ROOM,
        WALKING,
        SHOP,
        TOOL,
        SETTING,
        BOOK
    }

    /// <summary>Follows MItem.Medal and UserData.Medal.</summary>
    public enum MEDAL {
        LOGIN,
        FEED,
        STAMP,
        PRESENT,
        FRIEND,
        LEVEL,
        MEDAL
    }

    /// <summary>Follows MItem.Stamp.</summary>
    public enum STAMP {
        NADENADE,
        OHANASHI,
        TSUTAERU,
        FEED,
        WALKING,
        SHOP,
        ROOM,
        FRIEND,
        BIRTHDAY,
        LOGIN
    }

    /// <summary>Follows MItem.Friend.</summary>
    public enum FRIEND {
        MIKE,
        KURO,
        SHIRO,
        TORA,
        TANUKI,
        KITSUNE,
        FUKUROU
    }

    /// <summary>MSound.Clips; the BGMs come first, in BGM_Type order.</summary>
    public enum SOUND {
        BGM_TITLE,
        BGM_ROOM,
        BGM_OPTION,
        BGM_SHOP,
        BGM_WALKING
    }

    /// <summary>
    /// Each value is the AnimController state that an EventDialog ON method passes to Open.
    /// </summary>
    public enum EVENT_DIALOG {
        CLOSE,
        WALKING_REWARD,
        MEDAL,
        ALL_COMP,
        STAMP,
        LEVEL,
        FRIEND,
        SAVE
    }

    public enum WALKING_DIALOG {
        NOMAL,
        QUIT,
        COMP
    }

    public enum WALK_SUZU {
        WALK,
        RESULT
    }

    public const int LevelMax = 99;
    public const int GokigenDownIntervalMinNormal = 30;
    public const int PresentCompOffset = 2;
    public const int ReqLoginMedal = 7;
    public const int ReqFeedMedal = 30;
    public const int DronLevel = 10;
    public const float DronChance = 0.1f;
    public const int VideoReward = 10;

    /// <summary>Walk length in minutes, indexed by UserData.WalkingMode.</summary>
    public static readonly int[] WalkingMinutes = { 30, 60, 180 };
}
