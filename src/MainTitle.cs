/*
 * Runs the title scene: it starts the title music, sets bReturn, opens the scene window and waits
 * for its animation to finish. isEventBlock always returns true, so MEvent runs no checks here.
 * GameStart sends a first-time player to player info and others to the room.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainTitle : MainBase {

    public enum PH{ 
    	INITIALIZE,
    	WINDOW_WAIT,
    	WAIT_INPUT
    }
	// Use this for initialization
	protected override void Start () {
	    base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () {
	    switch(Phase){
	    	case (int)PH.INITIALIZE:
	    		SingletonMonoBehaviour<MSound>.Instance.PlayBGM(BGM_Type.TITLE);
	    		SetPhase((int)PH.WINDOW_WAIT);
	    		// Set on the first frame of every visit to the title.
	    		SingletonMonoBehaviour<MUser>.Instance.Data.bReturn = true;
	    		
	    		SingletonMonoBehaviour<MScene>.Instance.SceneWindowOpen();
	    		break;
	    	case (int)PH.WINDOW_WAIT:
	    		if(SingletonMonoBehaviour<MScene>.Instance.gameObject.GetComponent<AnimBase>().isStateIdle()){
	    			SetPhase((int)PH.WAIT_INPUT);
	    		}
	    		break;

	    	case (int)PH.WAIT_INPUT:
	    		break;

	    }
    }

    public void GameStart()
    {

    	// bFirstGame decides whether the player info scene comes before the room.
    	if(SingletonMonoBehaviour<MUser>.Instance.Data.bFirstGame)
    	{
			SingletonMonoBehaviour<MScene>.Instance.LoadScene((int)Global.SCENE.PLAYERINFO);
    	}
    	else
    	{
	    	SingletonMonoBehaviour<MScene>.Instance.LoadScene((int)Global.SCENE.ROOM);
	    }
    }

    public void OpenWebLink()
    {
    	SingletonMonoBehaviour<MWebLink>.Instance.BrowserOpen((int)MWebLink.URL.LINE_STAMP);
    }

    public override bool isEventBlock()
    {
    	// Blocked in every phase, so no event dialog opens over the title.
    	return true;
    }

    
}
