/*
 * Keeps the player's UserData as a singleton. Awake loads it from a JSON file under the persistent
 * data path unless bDebug is set, and losing focus writes it back. Each frame, Update runs login
 * counting, birthday detection, level-up from points and time-based Gokigen decay, all on the same
 * Data object, so Data must exist before the first Update. Level-ups and birthdays are passed on
 * through MEvent.Instance.bLevelUp and the bBirthday flag.
 */
using System.IO;
using UnityEngine;
using System;

public class MUser : SingletonMonoBehaviour<MUser> {

	public bool bDebug;
	public UserData Data;

	public bool bBirthday;

	public bool bUseItem;
	public Item useItem;

	public int reqPoint;

	public string DataPath = "Data/UserData.txt";

	protected override void Awake(){
		base.Awake ();
		if (this.bDestroyed) {
			return;
		}

		// With bDebug set, nothing is loaded and Data stays as it was before Awake.
		if (bDebug) {
			
		} else {
			LoadData ();	
		}
	}

	protected override void Start () {
		base.Start ();
	}

	protected override void Update () {
		base.Update ();
		MonitorLogin ();
		MonitorBirthday ();
	
		SyncLevel ();
		SyncGokigen ();

	}

	protected void SyncLevel(){
		int level = Data.Level;
		int point = Data.Point;

		// Points needed for the next level are 10 at level 0 and level×10 up to level 10, so level
		// 7 needs 70. Levels 11 to 20 need 100, and higher levels below Global.LevelMax need 120.
		// At LevelMax, reqPoint keeps its previous value.
		if (level == 0) {
			reqPoint = 10;
		} else if (level < 11) {
			reqPoint = level * 10;
		} else if (level < 21) {
			reqPoint = 100;
		} else if (level < Global.LevelMax ) {
			reqPoint = 120;
		}


		// At most one level is gained per frame, and leftover points carry over. For example, 75
		// points at level 7 becomes level 8 with 5 points, and Gokigen is refilled.
		if (point >= reqPoint) {
			if (level < Global.LevelMax ) {
				Data.Point -= reqPoint;
				Data.Level++;
				MEvent.Instance.bLevelUp = true;
				Data.GokigenMax ();
			}
		}
	}

	private string GetDataPath()
	{
		return Application.persistentDataPath + "/" + this.DataPath;
	}

	public virtual void LoadData()
	{
		string dataPath = this.GetDataPath();
		if (File.Exists(dataPath)) 
		{
			string strData = File.ReadAllText(dataPath);
			this.Data = JsonUtility.FromJson<UserData>(strData);
		}
		else 
		{		
			this.Data = new UserData();
		}
		return ;
	}
	public virtual void SaveData()
	{
		string dataPath = this.GetDataPath();
		string strData = JsonUtility.ToJson(this.Data);

		// The directory is created only when the file is missing, so the first save also creates
		// the Data folder.
		if (!File.Exists (dataPath)) {		
			System.IO.Directory.CreateDirectory (Path.GetDirectoryName (dataPath));
		} 

		File.WriteAllText (dataPath, strData);
		return ;
	}



	void OnApplicationPause(bool pauseStatus) {
	}
	/// <summary>
	/// Saving happens only when focus is lost; OnApplicationPause does nothing.
	/// </summary>
	void OnApplicationFocus(bool focus) {
		if (!focus) {
			SaveData ();
		}
	}


	protected void SyncGokigen(){
		UserData data = MUser.Instance.Data;

		// An empty timestamp is set to now, so decay counts from the first frame that sees it.
		if (data.LastGokigenUpdateDate == string.Empty) {
			data.LastGokigenUpdateDate = DateTime.Now.ToString ();
		}

		System.TimeSpan diff = System.DateTime.Now - System.DateTime.Parse (data.LastGokigenUpdateDate);  
		int passMin = (int)diff.TotalMinutes;
		int downInterval = Global.GokigenDownIntervalMinNormal;
		// Only whole intervals count. If the interval were 30, then 95 minutes would lower Gokigen
		// by 3, and SetGokigen keeps the result at 0 or above. The timestamp is reset to now only
		// when at least one interval has passed.
		int gokigenDown = passMin / downInterval;
		if (gokigenDown > 0) {
			data.SetGokigen (data.Gokigen - gokigenDown);
			data.LastGokigenUpdateDate = DateTime.Now.ToString ();
		}

	}

	private void MonitorBirthday(){
		if (Data.Birthday != string.Empty) {
			DateTime now = DateTime.Now;
			DateTime birthday = DateTime.Parse (Data.Birthday);

			// Only the month and day are compared. bBirthday is raised unless LastBirthday already
			// falls in the current year. Nothing here clears the flag or writes LastBirthday.
			if ((now.Month == birthday.Month) && (now.Day == birthday.Day)) {
				if (Data.LastBirthday == string.Empty || DateTime.Parse(Data.LastBirthday).Year < now.Year ) {
					bBirthday = true;
				}

			}
		}

	}

	private void MonitorLogin(){
		
		var lastDateTime = DateTime.Parse (Data.LastLoginCountDate);
		var nowDateTime = DateTime.Now;

		var ts = nowDateTime - lastDateTime;

		// ts.Days counts whole 24-hour periods since LastLoginCountDate, not calendar days.
		// Exactly one period extends the streak, and two or more restart it at 1; either way the
		// daily counters reset. A new UserData dates this a year back, so its first frame restarts
		// the streak.
		if (ts.Days >= 1) {
			if (ts.Days == 1) {
				Data.ContinuousLoginCount++;
			} else {
				Data.ContinuousLoginCount = 1;
			}				
			ResetDailyLimit ();
			Data.LastLoginCountDate = DateTime.Now.ToString ();
    	}		

		Data.LoginDate = DateTime.Now.ToString ();
	}

	private void ResetDailyLimit(){
		Data.DailyNadenade = 0;
		Data.DailyOhanashi = 0;
		Data.DailyTsutaeru = 0;
	}

}
