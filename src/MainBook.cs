using UnityEngine;

/// <summary>
/// Medal book. The medals are set in the first Update, once every ItemMedal's Start has run.
/// </summary>
public class MainBook : MainBase {

    public enum PH{
        INITIALIZE,
        WINDOW_WAIT,
        WAIT_INPUT
    }

    /// <summary>Indexed by Global.MEDAL.</summary>
    public ItemMedal[] Medals;

    protected override void Update () {
        switch(Phase){
            case (int)PH.INITIALIZE:
                SingletonMonoBehaviour<MSound>.Instance.PlayBGM(BGM_Type.OPTION);
                bool[] _Medal = SingletonMonoBehaviour<MUser>.Instance.Data.Medal;
                for(int i = 0; i < Medals.Length; i++){
                    Medals[i].SetEnable(_Medal[i]);
                }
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
}
