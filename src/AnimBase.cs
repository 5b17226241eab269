using UnityEngine;

/// <summary>
/// An animation plays for AnimTime seconds after its state is set; it is idle once it has played.
/// </summary>
public class AnimBase : MonoBehaviour {

    public float AnimTime = 0.5f;
    public int State;
    protected float LeftTime;

    protected virtual void Update () {
        if (LeftTime > 0) {
            LeftTime -= Time.deltaTime;
        }
    }

    public bool isStateIdle () {
        return LeftTime <= 0;
    }
}
