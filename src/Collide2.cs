/*
 * Kicks the object tagged Ball2 on contact: it plays the kick sound, adds a point to the shared
 * score and sets the ball's velocity straight up at 5. EnableNextKick blocks further kicks until
 * WaitTillNextKick reopens it 0.1 s later, so one burst of contacts scores only once.
 */
using UnityEngine;
using System.Collections;

public class Collide2 : MonoBehaviour {

	bool EnableNextKick;

	void Start () {
		EnableNextKick = true;
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Ball2" && EnableNextKick == true){
			EnableNextKick = false;
			GameObject.Find ("Main Camera").GetComponent <AudioController>().PlayKickSound ();
			TriggerEnter.Score ++;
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
