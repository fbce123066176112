/*
 * Plays one-shot sound effects through this object's AudioSource, choosing clips by fixed index in
 * Audios.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public AudioClip[] Audios;

	public void PlayKickSound () {
	
		gameObject.GetComponent <AudioSource>().PlayOneShot(Audios[0]);
	
	}

	public void PlayCrashSound () {
	
		gameObject.GetComponent <AudioSource>().PlayOneShot(Audios[1]);
	
	}
}
