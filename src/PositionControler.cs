/*
 * Tweens the object's world position and local scale toward targets over a given time. SetPosition
 * and SetScale record the start value, target and duration, then raise a flag. Each Update lerps
 * by elapsed time and snaps to the target once it is within 0.05, clearing the flag. Move starts
 * both tweens, and isSyncTransform reports whether either is still running. CoMove is a separate
 * coroutine that tweens both without these fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PositionControler : MonoBehaviour {

	protected Vector3 TargetPos;
	protected Vector3 SyncStartPos;
	protected float SyncTimerPos;
	protected float SyncTimePos;
	protected bool bSyncPos;

	protected Vector3 TargetScale;
	protected Vector3 SyncStartScale;
	protected float SyncTimerScale;
	protected float SyncTimeScale;
	protected bool bSyncScale;

	protected virtual void Start () {
		
	}

	protected virtual void Update () {
		
		SyncPosition ();	
		SyncScale ();
	}






	public virtual void SyncPosition(){
		if (bSyncPos) {
			if( Vector3.Distance(this.gameObject.transform.position, TargetPos) < 0.05f){
				this.gameObject.transform.position = TargetPos;
				SyncTimerPos = 0;
				bSyncPos = false;
			}else{
				// The fraction is elapsed time over duration, and the timer advances after the
				// lerp, so the first frame draws the start value. With a duration of 0.5 and 0.25
				// elapsed, the object sits halfway.
				this.gameObject.transform.position = Vector3.Lerp( SyncStartPos, TargetPos, SyncTimerPos / SyncTimePos );
				SyncTimerPos += Time.deltaTime;
			}
		}
	}

	public virtual void SyncScale(){
		if (bSyncScale) {
			if( Vector3.Distance(this.transform.localScale, TargetScale) < 0.05f){
				this.transform.localScale = TargetScale;
				SyncTimerScale = 0;
				bSyncScale = false;
			}else{
				this.transform.localScale = Vector3.Lerp( SyncStartScale, TargetScale, SyncTimerScale / SyncTimeScale );
				SyncTimerScale += Time.deltaTime;
			}
		}
	}		
		
	public void Move(Vector3 pos, Vector3 scale, float time){
		SetPosition (pos, time);
		SetScale (scale, time);
	}

	public void Move(Vector3 pos, Vector3 scale, float time, int anim){
		SetPosition (pos, time);
		SetScale (scale, time);
	}

	public void SetPosition(Vector3 pos, float time){
		SyncTimePos = time;
		// A call during a running tween restarts it from the current position toward the new
		// target.
		SyncStartPos = this.gameObject.transform.position;
		TargetPos = pos;

		bSyncPos = true;
	}

	public void SetScale(Vector3 scale, float time){
		SyncTimeScale = time;
		SyncStartScale = this.transform.localScale;
		TargetScale = scale;

		bSyncScale = true;
	}






	public bool isSyncTransform(){
		if (false == bSyncPos && false == bSyncScale ) {
			return false;
		}
		return true;
	}



	/***********************************************************/
	/* use method */

	public virtual IEnumerator CoMove(Vector3 targetpos, Vector3 targetscale, float time){
		Vector3 startScale = transform.localScale;
		Vector3 startPos = transform.position;

		float timer = 0f;
		while (true) {
			timer += Time.deltaTime;
			float ratio = timer / time;

			var Scale = Vector3.Lerp (startScale, targetscale, ratio);
			var Pos = Vector3.Lerp (startPos, targetpos, ratio);

			transform.localScale = Scale;
			transform.position = Pos;

			// The loop exits on the frame after ratio passes 1. Vector3.Lerp clamps the fraction,
			// so that last frame lands exactly on the targets.
			if (ratio > 1f) {
				break;
			}
			yield return null;
		}
	}
}
