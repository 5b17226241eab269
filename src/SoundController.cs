/*
 * Plays clips from MSound.Instance.Clips by index on the attached AudioSource and records the last
 * index played. SetVolume with a TYPE applies only when it matches this controller's Type, so one
 * call can go to every controller and change just SE or just BGM.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour {



	public enum TYPE{
		SE,
		BGM,
	}
	public TYPE Type;

	protected AudioSource audioSrc; 
	public int LastClip = -1;

	void Awake () {
		audioSrc = GetComponent<AudioSource> ();
		// Set in code so that nothing plays until Play assigns a clip.
		audioSrc.playOnAwake = false;

	}

	public void Play (int num, bool bloop) {
		audioSrc.clip = MSound.Instance.Clips [num];
		audioSrc.loop = bloop;
		audioSrc.Play ();

		LastClip = num;
	}

	public void Play(int num){
		Play (num, false);
	}

	public void PlaySE(int num){
		Play (num, false);
	}
	public void Play(Global.SOUND clipnum){
		Play ((int)clipnum);
	}

	public void SetVolume(float volume){
		audioSrc.volume = volume;
	}

	public void SetVolume(SoundController.TYPE type, float volume){
		if (Type == type) {
			audioSrc.volume = volume;
		}
	}
}
