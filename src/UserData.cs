/*
 * A serializable save record that MUser converts to and from JSON. The constructor sets first-run
 * defaults, including the lengths that new arrays start with. SetGokigen keeps Gokigen between 0
 * and 10, and isPresentComp judges Present collection against Global.PresentCompOffset.
 */
using UnityEngine;

[System.Serializable]
public class UserData{

	public bool bFirstGame;

	public string Name;
	public int Kirakira;
	public int Gokigen;
	public int Nakayoshi;

	public string RoomName;
	public string LoginDate;
	public string AdBonusDate;

	public int ContinuousLoginCount;
	public int FeedingCount;

	public string Birthday;
	public string LastBirthday;

	public int Point;
	public int Level;

	public bool[] Stamp;
	public bool[] Friend;
	public bool[] Present;
	public bool[] Medal;
	public bool[] SpecialJunk;

	public bool BGM;
	public bool SE;

	// Item
	public int[] Item;
	public bool[] bPastBuy;

	public int[] Junk;

	public int DailyNadenade;
	public int DailyOhanashi;
	public int DailyTsutaeru;

	public string LastNadenadeDate;
	public string LastOhanashiDate;
	public string LastTsutaeruDate;
	public string LastGokigenUpdateDate;
	public string LastLoginCountDate;

	// walking
	public int WalkingMode;
	public string WalkingEndDate;
	public bool bUseItem;
	public Item UsedItem;

	public bool bReturn;
	public Global.SCENE SavedScene;

	public UserData(){
		
		this.bFirstGame = true;
		this.Name = string.Empty;
		this.Kirakira = 0;
		this.Gokigen = 10;
		this.Nakayoshi = 0;

		this.RoomName = "ふつうの部屋";
		this.LoginDate = System.DateTime.Now.ToString();
		this.ContinuousLoginCount = 1;
		this.FeedingCount = 0;

		this.Birthday = string.Empty;
		this.LastBirthday = string.Empty;

		Point = 0;
		Level = 0;

		Stamp = new bool[ 10 ];
		Friend = new bool[ 7 ];
		Present = new bool[ 13 ];
		Medal = new bool[ 7 ];
		SpecialJunk = new bool[ 2 ];

		this.Item = new int[13];
		// A new save starts with one of item 7.
		this.Item [7] =  1;

		this.BGM = true;
		this.SE = true;

		this.bPastBuy = new bool[13];
		this.Junk = new int[5];




		DailyNadenade = 0;
		DailyOhanashi = 0;
		DailyTsutaeru = 0;

		// Dating these a year back makes the first login check see a gap of many days, which
		// resets the streak and the daily counters at once.
		System.DateTime now = System.DateTime.Now;
		now = now.AddYears (-1);
		string AdBonusD = now.ToString ();
		this.AdBonusDate = AdBonusD;


		LastNadenadeDate = AdBonusD;
		LastOhanashiDate = AdBonusD;
		LastTsutaeruDate = AdBonusD;
		LastLoginCountDate = AdBonusD;

		// Gokigen decay counts from creation time, not from a year back.
		LastGokigenUpdateDate = System.DateTime.Now.ToString ();

		WalkingMode = 0;
		WalkingEndDate = string.Empty;
		bUseItem = false;
		UsedItem = new Item ();

		this.bReturn = false;
	}

	//Method
	public void GokigenMax(){
		Gokigen = 10;
	}

	/// <summary>
	/// Clamps the value to 0 through 10: SetGokigen(-3) stores 0, and SetGokigen(12) stores 10.
	/// </summary>
	public void SetGokigen (int kigen){
		if (kigen > 10) {
			Gokigen = 10;
		} else if (kigen < 0) {
			Gokigen = 0;
		} else {
			Gokigen = kigen;
		}
	}

	public bool isPresentComp(){
		int count = 0;
		for (int i = 0; i < this.Present.Length; i++) {
			if (this.Present [i]) {
				count++;
			}
		}

		// Collection counts as complete when at most Global.PresentCompOffset presents are
		// missing. With 13 entries and an offset of 1, collecting 12 is enough.
		if (count >= this.Present.Length - Global.PresentCompOffset) {
			return true;
		}

		return false;
	} 

}
