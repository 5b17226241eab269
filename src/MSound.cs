using UnityEngine;

public class MSound : SingletonMonoBehaviour<MSound> {

    /// <summary>Indexed by Global.SOUND.</summary>
    public AudioClip[] Clips;
    /// <summary>Indexed by SoundController.TYPE.</summary>
    public SoundController[] Controllers;

    protected override void Start () {
        base.Start ();
        SyncVolume ();
    }

    /// <summary>
    /// Loops the BGM on the BGM channel; the one already playing is not restarted.
    /// </summary>
    public void PlayBGM (BGM_Type type) {
        SoundController bgm = Controllers[(int)SoundController.TYPE.BGM];
        if (bgm.LastClip != (int)type) {
            bgm.Play ((int)type, true);
        }
    }

    /// <summary>
    /// Each channel is full or silent from the profile's flags.
    /// </summary>
    public void SyncVolume () {
        UserData data = MUser.Instance.Data;
        foreach (SoundController controller in Controllers) {
            controller.SetVolume (SoundController.TYPE.BGM, data.BGM ? 1f : 0f);
            controller.SetVolume (SoundController.TYPE.SE, data.SE ? 1f : 0f);
        }
    }
}
