/*
 * Shows this object's Image only while the user's medal flag for MedalType is set, checking every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BookCompBadge : MonoBehaviour {

    public Global.MEDAL MedalType;
	
	// Update is called once per frame
	void Update () {
		UserData _User = SingletonMonoBehaviour<MUser>.Instance.Data;
		if(_User.Medal[(int)MedalType])
		{
			GetComponent<Image>().enabled = true;
		} else 
		{
			GetComponent<Image>().enabled = false;
		}
	}
}
