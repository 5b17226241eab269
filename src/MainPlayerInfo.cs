/*
 * Collects the player's name and birthday on the first game, then moves on to the room. Update
 * plays the title music, opens the scene window and waits for it to settle. Decide checks both
 * fields, writes them into the user profile and loads ROOM, or does nothing if either field is
 * rejected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First game: the player's name and birthday.
/// </summary>
public class MainPlayerInfo : MainBase {

    public enum PH{
        INITIALIZE,
        WINDOW_WAIT,
        WAIT_INPUT
    }

    public InputField NameInput;
    public InputField BirthdayInput;

    protected override void Update () {
        switch(Phase){
            case (int)PH.INITIALIZE:
                SingletonMonoBehaviour<MSound>.Instance.PlayBGM(BGM_Type.TITLE);
                SingletonMonoBehaviour<MScene>.Instance.SceneWindowOpen();
                SetPhase((int)PH.WINDOW_WAIT);
                break;
            case (int)PH.WINDOW_WAIT:
                WaitWindow((int)PH.WAIT_INPUT);
                break;
        }
    }

    public override bool isEventBlock () {
        // Events stay blocked the whole time, even after the window settles, so none can appear
        // before the profile is filled in.
        return true;
    }

    /// <summary>
    /// An empty name or a birthday DateTime cannot read leaves the player here.
    /// </summary>
    public void Decide () {
        DateTime birthday;
        // Only the exact empty string is refused, so a name of just spaces passes this check.
        if(NameInput.text == string.Empty || !DateTime.TryParse(BirthdayInput.text, out birthday)){
            return;
        }
        UserData _Data = SingletonMonoBehaviour<MUser>.Instance.Data;
        _Data.Name = NameInput.text;
        // The birthday is stored as the parsed DateTime's default text, not as the typed string.
        _Data.Birthday = birthday.ToString();
        // This flag is cleared before the room loads, so the profile no longer counts as a first
        // game.
        _Data.bFirstGame = false;
        SingletonMonoBehaviour<MScene>.Instance.LoadScene((int)Global.SCENE.ROOM);
    }
}
