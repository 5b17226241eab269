/*
 * Each frame, shows the time left until WalkingEndDate as hours, minutes and seconds. A fixed
 * placeholder appears when no end date is set or the end has passed. ScrollBgPlay and ScrollBgStop
 * turn the background's ImageUVScroll on or off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WalkingCanvas : MonoBehaviour {
	public Text LeftTime;
	public GameObject ScrollBg;
	
	// Update is called once per frame
	void Update () {
		if(MUser.Instance.Data.WalkingEndDate != string.Empty){
			DateTime endDate = DateTime.Parse (MUser.Instance.Data.WalkingEndDate);
			TimeSpan restTime = endDate - DateTime.Now;

			// Hours is only the hours part of the span, so whole days are dropped. For example, 1
			// day and 2 hours left shows 02.
			string hour = string.Format("{0:D2}",restTime.Hours);
			string min = string.Format("{0:D2}",restTime.Minutes);
			string sec = string.Format("{0:D2}",restTime.Seconds);
			string text = hour + ":" + min + ":" + sec;
			// Once the end time has passed, the placeholder is shown instead.
			if (restTime < TimeSpan.Zero) {
				LeftTime.text = "00:00.00";
			} else {
				LeftTime.text = text;
			}

		}else{
			LeftTime.text = "00:00.00";
		}
		
	}

	public void ScrollBgPlay(){
		ScrollBg.GetComponent<ImageUVScroll>().enabled = true;
	}
	public void ScrollBgStop(){
		ScrollBg.GetComponent<ImageUVScroll>().enabled = false;
	}
}
