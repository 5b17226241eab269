using UnityEngine;

/// <summary>
/// Base of each scene's main script. MEvent asks isEventBlock before showing any event.
/// </summary>
public class MainBase : MonoBehaviour {

    public int Phase;

    public void SetPhase (int num) {
        Phase = num;
    }

    protected virtual void Start () {
    }

    protected virtual void Update () {
    }

    /// <summary>
    /// Moves on to the phase next once the scene window's open animation has settled.
    /// </summary>
    protected void WaitWindow (int next) {
        if(SingletonMonoBehaviour<MScene>.Instance.gameObject.GetComponent<AnimBase>().isStateIdle()){
            SetPhase(next);
        }
    }

    public virtual bool isEventBlock () {
        return false;
    }
}
