/*
 * One of an on/off pair for SE or BGM. Each frame it shows sprite 0 when the chosen setting in
 * MUser's Data is on and sprite 1 when it is off. A click sets the setting to this button's ON or
 * OFF value and calls MSound.Instance.SyncVolume to apply it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingSoundButton : MonoBehaviour {
	public enum TYPE{
		ON,
		OFF,
	}
	/// <summary>
	/// TYPE.ON makes a click set the setting to true; TYPE.OFF sets it to false.
	/// </summary>
	public TYPE onoff;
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
		bool flag = false;

		switch (type)
		{
		case SoundController.TYPE.SE:
			flag = MUser.Instance.Data.SE;
			// The value is written only when it differs, so clicking the button that is already
			// active changes nothing, though volume is still resynced.
			switch(onoff){
			case TYPE.ON:
				if (false == flag) {
					MUser.Instance.Data.SE = true;
				}
				break;
			case TYPE.OFF:
				if (true == flag) {
					MUser.Instance.Data.SE = false;
				}
				break;

			}
			break;
		case SoundController.TYPE.BGM:
			flag = MUser.Instance.Data.BGM;
			switch(onoff){
			case TYPE.ON:
				if (false == flag) {
					MUser.Instance.Data.BGM = true;
				}
				break;
			case TYPE.OFF:
				if (true == flag) {
					MUser.Instance.Data.BGM = false;
				}
				break;

			}
			break;
		}
		MSound.Instance.SyncVolume ();
	}

}
