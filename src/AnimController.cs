
/// <summary>
/// Setting a state restarts the AnimTime countdown, and done means the countdown has run out.
/// </summary>
public class AnimController : AnimBase {

    public void SetInt (int num) {
        State = num;
        LeftTime = AnimTime;
    }

    public bool isAnimDone () {
        return isStateIdle ();
    }
}
