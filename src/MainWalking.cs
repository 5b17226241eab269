/*
 * Runs the walking scene as a phase machine, with events allowed only in WAIT_INPUT. The user can
 * open a quit menu and end the walk early, which clears WalkingEndDate and returns to the room.
 * When MEvent sees that the end time has passed, it calls WalkingFinish. That plays the result
 * animation, waits for the dialog and loads the room, where MEvent grants the reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainWalking : MainBase {

    public enum PH{ 
        INITIALIZE,
        WINDOW_WAIT,
        WAIT_INPUT,
        QUIT_MENU,
        FINISH
    }

    public GameObject walkSuzu;
    /// <summary>
    /// Taken from walkSuzu in Start, so it can't be used before Start runs.
    /// </summary>
    private AnimController animSuzu;
    public GameObject dialog;
    private AnimController animDialog;
    public WalkingCanvas canvas;
	// Use this for initialization
	protected override void Start () {
	    base.Start();
        animSuzu = walkSuzu.GetComponent<AnimController>();
        animDialog = dialog.GetComponent<AnimController>();
	}
	
	// Update is called once per frame
	protected override void Update () {
	    switch(Phase){
            case (int)PH.INITIALIZE:
                SingletonMonoBehaviour<MSound>.Instance.PlayBGM(BGM_Type.WALKING);
                SingletonMonoBehaviour<MScene>.Instance.SceneWindowOpen();
                SetPhase((int)PH.WINDOW_WAIT);
                break;
            case (int)PH.WINDOW_WAIT:
                if(SingletonMonoBehaviour<MScene>.Instance.gameObject.GetComponent<AnimBase>().isStateIdle()){
                    SetPhase((int)PH.WAIT_INPUT);
                }
                break;

            case (int)PH.WAIT_INPUT:
                break;

            case (int)PH.QUIT_MENU:
                break;
            case (int)PH.FINISH:
                break;
	    }
	}
    
    public override bool isEventBlock()
    {
    	// MEvent's walking check can finish the walk only in this phase; it can't while the quit
    	// menu is open or the finish is running.
    	if(Phase == (int)PH.WAIT_INPUT){
    		return false;
    	} else {
    		return true;
    	}
    }

    public void QuitMenuON()
    {
        // Leaving WAIT_INPUT blocks MEvent while the quit menu is shown.
        SetPhase((int)PH.QUIT_MENU);
        animDialog.SetInt((int)Global.WALKING_DIALOG.QUIT);   
    }
    public void QuitMenuOFF()
    {
        SetPhase((int)PH.WAIT_INPUT);
        animDialog.SetInt((int)Global.WALKING_DIALOG.NOMAL);
    }
    public void WalkingQuit()
    {
        // Clearing the end date means the room scene sees no walk in progress, so no reward is
        // given.
        SingletonMonoBehaviour<MUser>.Instance.Data.WalkingEndDate = string.Empty;
        SingletonMonoBehaviour<MScene>.Instance.LoadScene((int)Global.SCENE.ROOM);
    }

    public void WalkingFinish()
    {
        // FINISH keeps events blocked, so MEvent does not call this again while the coroutine
        // runs.
        SetPhase((int)PH.FINISH);
        StartCoroutine(coWalkingFinish());
    }

    System.Collections.IEnumerator coWalkingFinish()
    {
        animSuzu.SetInt((int)Global.WALK_SUZU.RESULT);
        canvas.ScrollBgStop();
        animDialog.SetInt((int)Global.WALKING_DIALOG.COMP);
        // WalkingEndDate is still set when the room loads, so MEvent clears it and grants the
        // reward there.
        yield return new WaitUntil(animDialog.isAnimDone);
        SingletonMonoBehaviour<MScene>.Instance.LoadScene((int)Global.SCENE.ROOM);
    }
}
