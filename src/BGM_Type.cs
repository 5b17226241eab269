
/// <summary>
/// MSound plays clip (int)value, so this order must match the BGM entries in Global.SOUND.
/// </summary>
public enum BGM_Type {
    TITLE,
    ROOM,
    OPTION,
    SHOP,
    WALKING
}
