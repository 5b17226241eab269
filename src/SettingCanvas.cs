using UnityEngine;

public class SettingCanvas : MonoBehaviour {

	public GameObject WallpaperButton;
	public ButtonGroup groupSE, groupBGM;
	// Use this for initialization
	void Start () {

		UserData data = MUser.Instance.Data;

		// The wallpaper button appears only once the MEDAL medal is earned.
		if (false == data.Medal[(int)Global.MEDAL.MEDAL]) {
			WallpaperButton.SetActive (false);
		} else {
			WallpaperButton.SetActive (true);
		}


		// Option 0 is ON and option 1 is OFF in both groups.
		if (data.BGM) {
			groupBGM.Select (0);
		} else {
			groupBGM.Select (1);
		}

		if (data.SE) {
			groupSE.Select (0);
		} else {
			groupSE.Select (1);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	}


}
