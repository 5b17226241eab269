/*
 * Watches the shared user data every frame and turns pending events into dialogs, one at a time.
 * Other scripts queue requests through StampReq, FirstContactReq and the public bLevelUp flag. In
 * the MONITOR phase, Update checks walking, stamp, level-up, friend and medal in that order, and
 * moves to PROCESS when a dialog opens. DialogOFF starts the close animation, and Update returns
 * to MONITOR once it is idle. All checks pause while the current scene's MainBase reports
 * isEventBlock, and main is found again on each scene load. The class also grants walking rewards,
 * shares a screenshot and saves a wallpaper that fits the screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MEvent : SingletonMonoBehaviour<MEvent>{

    /// <summary>
    /// MONITOR runs the checks, PROCESS waits while a dialog is open, and DIALOG_CLOSE waits for
    /// the close animation to reach idle.
    /// </summary>
    public enum PH{ 
        MONITOR,
        PROCESS,
        DIALOG_CLOSE
    }
   
    public PH phase = PH.MONITOR;
    public MainBase main;
    public bool bBusy;
    public GameObject DialogOb;
    public EventDialog Dialog;
    public AnimController animDialog;
    /// <summary>
    /// Set when the MEDAL medal is awarded, so that the next MonitorMedal call shows the
    /// all-complete dialog.
    /// </summary>
    private bool bAllComp;
    public bool bDron;
    public bool bLevelUp;
    /// <summary>
    /// -1 means no stamp has been requested yet; StampReq sets it, and nothing here clears it.
    /// </summary>
    private int LastStamp = -1;
    private string FirstContactFriendName;
    private bool bFriendGet;
    public Texture2D[] Wallpapers;
    public SaveCameraRoll CameraRoll;

    protected override void Awake(){
        base.Awake();
        // When the base Awake has flagged this instance as destroyed, it skips subscribing, so
        // only the surviving instance hooks sceneLoaded.
        if(bDestroyed) return;
                
        SceneManager.sceneLoaded += this.OnSceneLoaded;
    }

    protected override void Start(){
        base.Start();
        animDialog = DialogOb.GetComponent<AnimController>();
        Dialog = DialogOb.GetComponent<EventDialog>();
    }

    void OnSceneLoaded(Scene i_loadedScene , LoadSceneMode i_mode){
        // Update calls main.isEventBlock with no null check, so every scene needs a MainBase.
        main = FindObjectOfType<MainBase>();
    }

    protected override void Update(){
        // The scene decides when events may run, for example only in WAIT_INPUT in most scenes.
        if(main.isEventBlock()){
            return;
        }

        switch(phase){
            case PH.MONITOR:
                // A walking check that returns true does not set PROCESS here; WalkingFinish sets
                // the phase itself, or the walking scene takes over.
                if(MonitorWalking()){

                } else if(MonitorStamp()){
                    phase = PH.PROCESS;
                } else if(MonitorLevelUp()) {
                    phase = PH.PROCESS;
                } else if(MonitorFriendGet()){
                    phase = PH.PROCESS;
                } else if(MonitorMedal()){
                    phase = PH.PROCESS;
                }
                break;

            case PH.PROCESS:
                // Stays here until DialogOFF, or another SetPhase caller, moves the phase on.
                break;

            case PH.DIALOG_CLOSE:
                if(animDialog.isStateIdle()){
                    SetPhase((int)PH.MONITOR);
                }
                break;
        }
    }

    /// <summary>
    /// The int is cast to PH without a range check, so callers must pass a PH value.
    /// </summary>
    public void SetPhase(int num){
        phase = (PH)num;
    }

    public void DialogOFF()
    {
        SetPhase((int)PH.DIALOG_CLOSE);
        // The phase is set before the animation starts, so the next Update waits for the close
        // animation to go idle.
        animDialog.SetInt((int)Global.EVENT_DIALOG.CLOSE);
    }

    public bool isDialogClose()
    {
        return animDialog.isStateIdle();
    }
    public void Share()
    {
        StartCoroutine(coShare());
    }

    IEnumerator coShare()
    {
        // The capture is only written at the end of the frame, so the coroutine waits one frame
        // before sharing the file.
        ScreenCapture.CaptureScreenshot("image.png");
        yield return null;
        string shareText = string.Empty;
        string shareUrl = string.Empty;
        // The relative name given to CaptureScreenshot is looked for under persistentDataPath.
        string imagePath = Application.persistentDataPath + "/image.png";
        SocialConnector.SocialConnector.Share(shareText , shareUrl , imagePath);
    }    

    /***************/
    /*お散歩チェック*/
    /***************/
    bool MonitorWalking(){
        UserData _User = SingletonMonoBehaviour<MUser>.instance.Data;
        //お散歩から帰ってきていなければ何もしない
        if(_User.WalkingEndDate == string.Empty){
            return false;
        }

        // The stored string is parsed with the current culture and compared with local time.
        DateTime endDate = DateTime.Parse(_User.WalkingEndDate);

        if(DateTime.Now > endDate){
            WalkingFinish();
            return true;
        }
        return false;
    } 

    /// <summary>
    /// Stays true after the end time has passed, until WalkingEndDate is cleared.
    /// </summary>
    public bool isWalking(){
        UserData _User = SingletonMonoBehaviour<MUser>.instance.Data;
        if(_User.WalkingEndDate == string.Empty){
            return false;
        }
        return true;
    }


    private void WalkingFinish(){
        int scene = SingletonMonoBehaviour<MScene>.Instance.NowScene;
        if(scene == (int)Global.SCENE.WALKING)
        {
            main.gameObject.GetComponent<MainWalking>().WalkingFinish();
        }
        else if(scene == (int)Global.SCENE.ROOM)
        {
            phase = PH.PROCESS;
            // Clearing the date first keeps MonitorWalking from finishing the same walk again.
            SingletonMonoBehaviour<MUser>.Instance.Data.WalkingEndDate = string.Empty;
            main.gameObject.GetComponent<MainRoom>().SuzuBack();
            WalkingReward();
        }
        else
        {
            phase = PH.PROCESS;
            SingletonMonoBehaviour<MUser>.Instance.Data.WalkingEndDate = string.Empty;
            WalkingReward();
        }
        
    }

    //お散歩報酬
    public void WalkingReward(){
        UserData _User = SingletonMonoBehaviour<MUser>.instance.Data;
        MItem _Item = SingletonMonoBehaviour<MItem>.Instance;
        
        // Candidates are the junks whose Level is at or below the user's level, so the list must
        // hold at least one of them for the random picks below.
        Item[] items = SingletonMonoBehaviour<MItem>.Instance.Junks;
        int level = _User.Level;
        List<Item> list = new List<Item>();
        for(int i = 0; i < items.Length; i++)
        {
            if(items[i].Level <= level)
            {
                list.Add(items[i]);
            }
        }

        
        int num = 0;
        // Each mode lists the possible junk counts; any other mode leaves a one-element array
        // holding 0.
        int[] prob = new int[1];
        switch(_User.WalkingMode)
        {
            case 0:
                prob = new int[]{
                    1,
                    2
                };
                break;
            case 1:
                prob = new int[]{
                    2,
                    3
                };
                break;
            case 2:
                prob = new int[]{
                    6,
                    7,
                    8
                };
                break;

        }

        // The count is taken from the mode's list through MathUtil.ChooseEqual, for example 6, 7
        // or 8 in mode 2.
        num = MathUtil.ChooseEqual(prob);
        Item[] random = new Item[num];
        for(int i = 0; i < random.Length; i++)
        {
            // The upper bound is exclusive and picks are independent, so the same junk can appear
            // more than once.
            int rnd = UnityEngine.Random.Range(0,list.Count);
            random[i] = list[rnd];
        }
            
        List<Item> specialItem = new List<Item>();

        //特殊ガラクタ
        for(int i = 0; i < _Item.SpecialJunks.Length;i++)
        {
            // Each special junk can be found only once, and only at or above its Level, using its
            // own chance.
            if(level >= _Item.SpecialJunks[i].Level && !_User.SpecialJunk[i])
            {
                if(MathUtil.Chance(_Item.SpecialJunks[i].Chance))
                {
                    _User.SpecialJunk[i] = true;
                    if(i == 0)
                    {
                        // The first two special junks also set one fixed Item entry each to 1.
                        _User.Item[11]=1;
                    }

                    else if(i == 1)
                    {
                        _User.Item[12]=1;
                    }

                    // Finding a special junk caps the ordinary count at 4. For example, 7 random
                    // picks shrink to the first 4.
                    if(num > 4)
                    {
                        num = 4;
                    }
                    specialItem.Add(_Item.SpecialJunks[i]);

                    // The loop stops at the first find, so at most one special junk is added per
                    // walk.
                    break;
                }
            }
        }
        

        //ソートする処理
        Item[] assort = new Item[num];
        // Keeps the first num picks, which are all of them unless a special junk lowered num.
        Array.Copy(random, assort, num);
        // Bubble sort by each junk's position in the Junks array, repeated until a full pass swaps
        // nothing, so the dialog lists junks in catalogue order.
        while(true){
            bool sort_check = false;
            for(int i = 0; i < assort.Length-1; i++)
            {
                int former = Array.IndexOf(items,assort[i]);
                int latter = Array.IndexOf(items,assort[i+1]);
                if(latter < former)
                {
                    Item temp = assort[i];
                    assort[i] = assort[i+1];
                    assort[i+1] = temp;
                    sort_check = true;

                }
            }
            if(!sort_check)
            {
                break;
            }
        }

        //ガラクタ数増加
        for(int i = 0; i < assort.Length; i++)
        {
            // Duplicates each add one, so a junk picked twice raises its count by 2.
            int idnum = Array.IndexOf(items, assort[i]);
            _User.Junk[idnum] += 1;
            
        }

        Dialog.WalkingRewardON(assort, specialItem.ToArray());
    }

    /************/
    /*メダルCheck*/
    /************/
    bool MonitorMedal()
    {
        // Only one new medal is shown per call. The all-complete dialog comes after the MEDAL medal is
        // shown, on a later check.
        bool[] MedalCompData = SingletonMonoBehaviour<MUser>.Instance.Data.Medal;
        // Already earned medals are skipped, and the first unearned one whose requirement is met
        // is awarded.
        for(int i = 0; i < MedalCompData.Length;i++)
        {
            if(MedalCompData[i]){
                continue;
            }
            if(MedalReq(i))
            {
                SingletonMonoBehaviour<MUser>.Instance.Data.Medal[i] = true;
                if(i == (int)Global.MEDAL.MEDAL){bAllComp = true;}
                
                Dialog.MedalON(SingletonMonoBehaviour<MItem>.Instance.Medal[i]);
                return true;
            }
        }
        // Runs only when no new medal was found on this call.
        if(bAllComp)
        {
            Dialog.AllCompON();
            bAllComp = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns whether the requirement for the medal at this index is met; indexes not listed
    /// return false.
    /// </summary>
    bool MedalReq(int num)
    {
        UserData _User = SingletonMonoBehaviour<MUser>.Instance.Data;
        switch(num)
        {
            case (int)Global.MEDAL.LOGIN:
                if(_User.ContinuousLoginCount >= Global.ReqLoginMedal)
                {
                    return true;
                }
            break;

            case (int)Global.MEDAL.FEED:
                if(_User.FeedingCount >= Global.ReqFeedMedal)
                {
                    return true;
                }
            break;

            case (int)Global.MEDAL.STAMP:
                // IndexOf finds no false entry only when every stamp is earned; an empty array
                // also passes.
                if(Array.IndexOf(_User.Stamp,false) < 0)
                {
                    return true;
                }
            break;

            case (int)Global.MEDAL.PRESENT:
                return SingletonMonoBehaviour<MUser>.instance.Data.isPresentComp();
                
            case (int)Global.MEDAL.FRIEND:
                if(Array.IndexOf(_User.Friend,false) < 0)
                {
                    return true;
                }
            break;

            case (int)Global.MEDAL.LEVEL:
                if(_User.Level >= 50)
                {
                    return true;
                }
            break;

            case (int)Global.MEDAL.MEDAL:
                int MedalCount = 0;
                for(int i = 0; i < _User.Medal.Length;i++)
                {
                    if(_User.Medal[i])
                    {
                        MedalCount++;
                    }
                }
                // True when every other medal is earned. For example, with 7 medal entries, 6 must
                // already be set, since this one is still unset when checked.
                if(MedalCount == _User.Medal.Length-1)
                {
                    return true;
                }
            break;




        }
        return false;
    }

    /************/
    /*スタンプCheck*/
    /************/

    bool MonitorStamp()
    {
        // Nothing happens until StampReq has been called.
        if(LastStamp < 0)
        {
            return false;
        }
        bool[] StampCompData = SingletonMonoBehaviour<MUser>.Instance.Data.Stamp;
        for(int i = 0; i < StampCompData.Length;i++)
        {
            // The result depends only on the entry at LastStamp: when it is unset, the dialog
            // opens and the flag is set; otherwise the check returns false.
            if(StampCompData[LastStamp])
            {
                continue;
            }
            Dialog.StampON(SingletonMonoBehaviour<MItem>.Instance.Stamp[LastStamp]);
            SingletonMonoBehaviour<MUser>.Instance.Data.Stamp[LastStamp] = true;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only records the request; the dialog opens on a later MONITOR frame.
    /// </summary>
    public void StampReq(Global.STAMP stamp){
        LastStamp=(int)stamp;
    }

    /************/
    /*レベルアップCheck*/
    /************/

    private bool MonitorLevelUp()
    {
        // The flag is cleared once the dialog opens, so each request shows one dialog.
        if(bLevelUp)
        {
            Dialog.LevelON(SingletonMonoBehaviour<MUser>.Instance.Data.Level);
            bLevelUp = false;
            return true;
        }
        return false;
    }

    /************/
    /*友達獲得Check*/
    /************/

    public void FirstContactReq(string name)
    {
        // A second call before the check runs overwrites the name, so only the latest friend is
        // shown.
        FirstContactFriendName = name;
        bFriendGet = true;
    }

    private bool MonitorFriendGet()
    {
        if(bFriendGet)
        {
            bFriendGet = false;
            Dialog.FriendON(FirstContactFriendName);
            return true;
        }
        return false;
    }

    /****************/
    /*動画視聴報酬*/
    /****************/
    public void VideoReward(){
        // Adds the fixed Global.VideoReward amount to Kirakira and opens no dialog.
        SingletonMonoBehaviour<MUser>.Instance.Data.Kirakira += Global.VideoReward;
        
    }

    public void GetWallPaper(){
        float deviceWidth = Screen.width;
        float deviceHeight = Screen.height;
        // Width over height, for example 1080 by 1920 gives 0.5625.
        float deviceSize = deviceWidth / deviceHeight;

        float[] wallpaperSizes = new float[Wallpapers.Length];
        for(int i = 0;i < Wallpapers.Length;i++){
            wallpaperSizes[i] = (float)Wallpapers[i].width / Wallpapers[i].height;
        }

        float minSize = Mathf.Infinity;
        int index = 0;
        for(int i = 0; i < wallpaperSizes.Length;i++){
            float checkSize = Mathf.Abs(deviceSize - wallpaperSizes[i]);
            // The strict comparison keeps the earlier wallpaper on ties. For example, for 0.5625 a
            // wallpaper of 0.5625 beats one of 0.75.
            if(checkSize < minSize){
                minSize = checkSize;
                index = i;
            }
        }

        // The chosen texture is handed to the saver, with Dialog.SaveON as the callback.
        StartCoroutine(CameraRoll.SaveProcess(Wallpapers[index],Dialog.SaveON));
    }


}
