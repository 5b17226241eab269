/*
 * Debug panel that reads and edits the shared user data in MUser. Every frame the text fields show
 * Level, Kirakira, Gokigen and Point. Opening the canvas with CanvasON first copies the current
 * values into the sliders through SyncParameter; slider callbacks then write values back through
 * the Set methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class MDebug : SingletonMonoBehaviour<MDebug>{

    public GameObject CanvasOb;
    public Slider sliderLevel;
    public Slider sliderKirakira;
    public Slider sliderGokigen;
    public Text textLevel;
    public Text textKirakira;
    public Text textGokigen;
    public Text textPoint;
    
    /// <summary>
    /// Point is shown here but has no slider; it changes only through AddPoint.
    /// </summary>
    protected override void Update(){
        base.Update();
        textLevel.text = SingletonMonoBehaviour<MUser>.Instance.Data.Level.ToString();
		textKirakira.text = SingletonMonoBehaviour<MUser>.Instance.Data.Kirakira.ToString();
		textGokigen.text = SingletonMonoBehaviour<MUser>.Instance.Data.Gokigen.ToString();
		textPoint.text = SingletonMonoBehaviour<MUser>.Instance.Data.Point.ToString();
		

    }


    /// <summary>
    /// Must run before the canvas is shown, or the sliders would show stale values and the next
    /// slider change would write them back.
    /// </summary>
    public void SyncParameter(){
    	sliderLevel.value = SingletonMonoBehaviour<MUser>.Instance.Data.Level;
		sliderKirakira.value = SingletonMonoBehaviour<MUser>.Instance.Data.Kirakira;
    	sliderGokigen.value = SingletonMonoBehaviour<MUser>.Instance.Data.Gokigen;
    }

    public void SetLevel(){
    	// The cast truncates the float slider value, so 3.9 becomes level 3.
    	SingletonMonoBehaviour<MUser>.Instance.Data.Level = (int)sliderLevel.value;
    }

    public void SetKirakira(){
    	SingletonMonoBehaviour<MUser>.Instance.Data.Kirakira = (int)sliderKirakira.value;
    }

    public void SetGokigen(){
    	SingletonMonoBehaviour<MUser>.Instance.Data.Gokigen = (int)sliderGokigen.value;
    }
    
    /// <summary>
    /// Toggles the canvas, syncing the sliders only on the way to visible.
    /// </summary>
    public void CanvasON(){
        if(CanvasOb.activeSelf){
            CanvasOb.SetActive(false);
        } else {
            SyncParameter();
            CanvasOb.SetActive(true);
        }
    }

    public void AddPoint(int point){
        SingletonMonoBehaviour<MUser>.Instance.Data.Point += point;
    }

    public void GetMedals(){
        UserData _Data = SingletonMonoBehaviour<MUser>.Instance.Data;
        // The loop stops one short of the array's end, so the last medal entry is left as it is.
        for(int i = 0; i < _Data.Medal.Length - 1; i++){
            _Data.Medal[i] = true;
        }
    }


}
