/*
 * A single toggle for SE or BGM. Each frame it shows sprite 0 when the setting in MUser's Data is
 * on and sprite 1 when it is off. A click flips the setting and calls MSound.Instance.SyncVolume.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleSoundButton : MonoBehaviour {
	public SoundController.TYPE type;
	public Sprite[] sprite = new Sprite[2];

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		SyncImage ();
	}


	private void SyncImage(){
		bool flag = false;

		switch (type)
		{
		case SoundController.TYPE.SE:
			flag = MUser.Instance.Data.SE;
			break;
		case SoundController.TYPE.BGM:
			flag = MUser.Instance.Data.BGM;
			break;
		}

		if (flag) {
			GetComponent<Image> ().sprite = sprite [0];
		} else {
			GetComponent<Image> ().sprite = sprite [1];
		}
	}

	public void OnClick(){

		switch (type)
		{
		case SoundController.TYPE.SE:
			MUser.Instance.Data.SE = !MUser.Instance.Data.SE;
			break;
		case SoundController.TYPE.BGM:
			MUser.Instance.Data.BGM = !MUser.Instance.Data.BGM;
			break;
		}
		// Volume is applied right away; the sprite changes on the next Update.
		MSound.Instance.SyncVolume ();
	}

}
