/*
 * Kicks the object tagged Ball1 on contact: it adds a point to the shared static Score, plays the
 * kick sound, signals Bounce to start its rise and sets the ball's velocity straight up at 5.
 */
using UnityEngine;
using System.Collections;

public class TriggerEnter : MonoBehaviour {

	public static int Score = 0;
	public float bounceStrength;
	float timePassed;
	bool EnableNextKick;
	
	void Start () {
		EnableNextKick = true;
		// The HUD stays disabled from the start until the fall sequence enables it.
		GameObject.Find ("HUD").GetComponent <HUD> ().enabled = false;
	
	}

	void OnCollisionEnter(Collision collision){
		
		// EnableNextKick ignores further contacts for 0.1 s, so one touch scores once.
		if(collision.gameObject.tag == "Ball1" && EnableNextKick == true){
			EnableNextKick = false;
			Score ++ ;
			GameObject.Find ("Main Camera").GetComponent <AudioController>().PlayKickSound ();

			Bounce.ObjectCollided = true;
			collision.gameObject.GetComponent <Rigidbody>().velocity = new Vector3(0, 5, 0);
			StartCoroutine("WaitTillNextKick");

		}
	}

	IEnumerator WaitTillNextKick() {
		yield return new WaitForSeconds (0.1f);
		EnableNextKick = true;
		StopCoroutine ("WaitTillNextKick");
	}

}
