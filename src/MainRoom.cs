using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cat's room. On entry it takes the item handed on from the tool scene, and hides the cat
/// while it is out walking.
/// </summary>
public class MainRoom : MainBase {

    public enum PH{
        INITIALIZE,
        WINDOW_WAIT,
        WAIT_INPUT
    }

    public GameObject Suzu;
    public Text RoomName;

    protected override void Update () {
        switch(Phase){
            case (int)PH.INITIALIZE:
                SingletonMonoBehaviour<MSound>.Instance.PlayBGM(BGM_Type.ROOM);
                UseItem();
                RoomName.text = SingletonMonoBehaviour<MUser>.Instance.Data.RoomName;
                Suzu.SetActive(!SingletonMonoBehaviour<MEvent>.Instance.isWalking());
                SingletonMonoBehaviour<MScene>.Instance.SceneWindowOpen();
                SetPhase((int)PH.WINDOW_WAIT);
                break;
            case (int)PH.WINDOW_WAIT:
                WaitWindow((int)PH.WAIT_INPUT);
                break;
        }
    }

    public override bool isEventBlock () {
        return Phase != (int)PH.WAIT_INPUT;
    }

    /// <summary>
    /// A room item has already changed RoomName in the tool scene; any other item is a feeding.
    /// </summary>
    private void UseItem () {
        MUser _User = SingletonMonoBehaviour<MUser>.Instance;
        if(!_User.bUseItem){
            return;
        }
        _User.bUseItem = false;
        if(_User.useItem.Type != Item.TYPE.ROOM){
            _User.Data.FeedingCount++;
        }
    }

    public void SuzuBack () {
        Suzu.SetActive(true);
    }

    /// <summary>
    /// mode indexes Global.WalkingMinutes.
    /// </summary>
    public void WalkingStart (int mode) {
        UserData _Data = SingletonMonoBehaviour<MUser>.Instance.Data;
        _Data.WalkingMode = mode;
        _Data.WalkingEndDate = DateTime.Now.AddMinutes(Global.WalkingMinutes[mode]).ToString();
        SingletonMonoBehaviour<MScene>.Instance.LoadScene((int)Global.SCENE.WALKING);
    }
}
