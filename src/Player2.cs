/*
 * Plays the character's fall when the shared death flag is raised, then disables the Player2
 * script on Char2 and enables the HUD one second later. Rightplayer plays the kick at double
 * speed.
 */
using UnityEngine;
using System.Collections;

public class Player2 : MonoBehaviour {

	void Rightplayer () {
		gameObject.GetComponent <Animation>().Play("Kick");
		foreach(AnimationState state in gameObject.GetComponent <Animation>()){
			state.speed = 2.0f;
		}
	}

	void Update () {
		if (Juggling.PlayerDie1 == true) {
			gameObject.GetComponent <Animation>().Play("fall");
			// Clearing the flag here makes the fall play once per death.
			Juggling.PlayerDie1 = false; 
			GameObject.Find ("Char2").GetComponent <Player2> ().enabled = false;
			StartCoroutine (Delay ());
		}
	}
	IEnumerator Delay() {
		yield return new WaitForSeconds(1.0f);
		GameObject.Find ("HUD").GetComponent <HUD> ().enabled = true;
		StopCoroutine ("Delay");
	}
}
