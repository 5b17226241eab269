/*
 * Opens a fixed link in the system browser by its index in Links. URL.LINE_STAMP has the value 0,
 * which matches the single entry.
 */
using UnityEngine;

public class MWebLink : SingletonMonoBehaviour<MWebLink> {


	public enum URL{
		LINE_STAMP,
	}

	private string[] Links  = new string[]{
		"https://stickershop.example/author/0000"
	};


	protected override void Awake () {
		base.Awake ();
	}


	public void BrowserOpen(int i){
		Application.OpenURL (Links[i]);
	}
}
