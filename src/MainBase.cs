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

    public virtual bool isEventBlock () {
        return false;
    }
}
