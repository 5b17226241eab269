/*
 * Runs the settings scene: it opens the scene window with the option music, then waits for the
 * window animation to finish. It also offers a link, wallpaper saving and a return path that may
 * set the event flag bDron.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSetting : MainBase {

    public enum PH{ 
    	INITIALIZE,
    	WINDOW_WAIT,
    	WAIT_INPUT
    }

    public SettingDialog dialog;
	
	// Update is called once per frame
	protected override void Update () {
	    switch(Phase){
	    	case (int)PH.INITIALIZE:
	    		SingletonMonoBehaviour<MSound>.Instance.PlayBGM(BGM_Type.OPTION);
	    		SingletonMonoBehaviour<MScene>.Instance.SceneWindowOpen();
	    		SetPhase((int)PH.WINDOW_WAIT);
	    		break;
	    	case (int)PH.WINDOW_WAIT:
	    		// Input and events are allowed only after the window animation reaches idle.
	    		if(SingletonMonoBehaviour<MScene>.Instance.gameObject.GetComponent<AnimBase>().isStateIdle()){
	    			SetPhase((int)PH.WAIT_INPUT);
	    		}
	    		break;

	    	case (int)PH.WAIT_INPUT:
	    		break;

	    }
	}

    public void OpenWebLink()
    {
        SingletonMonoBehaviour<MWebLink>.Instance.BrowserOpen((int)MWebLink.URL.LINE_STAMP);
    }

    public void DronChanceTitle()
    {
        UserData _Data = SingletonMonoBehaviour<MUser>.Instance.Data;
        // Both the level and the chance roll must pass. On success, MEvent.bDron is set before the
        // room scene loads; otherwise the title scene loads.
        if(_Data.Level >= Global.DronLevel &&
           MathUtil.Chance(Global.DronChance))
        {
            SingletonMonoBehaviour<MEvent>.Instance.bDron = true;
            SingletonMonoBehaviour<MScene>.Instance.LoadScene((int)Global.SCENE.ROOM);
        }
        else
        {
            SingletonMonoBehaviour<MScene>.Instance.LoadScene((int)Global.SCENE.TITLE);
        }
    }

    public override bool isEventBlock()
    {
    	// MEvent checks run only while waiting for input.
    	if(Phase == (int)PH.WAIT_INPUT){
    		return false;
    	} else {
    		return true;
    	}
    }

    public void GetWallPaper()
    {
        SingletonMonoBehaviour<MEvent>.Instance.GetWallPaper();
    }
}
