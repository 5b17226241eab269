using UnityEngine;

/// <summary>
/// The settings scene's dialog. The scene calls none of its members.
/// </summary>
public class SettingDialog : MonoBehaviour {
}
