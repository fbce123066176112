/*
 * Moves this object's height with coroutines and passes ground hits on through shared static
 * flags. A kick elsewhere sets ObjectCollided; the next FixedUpdate starts UP, which eases the
 * height toward a random value between 1 and 2.3 and then chains into Down, which eases it back to
 * zero. Touching the object named Plane raises both Juggling death flags.
 */
using UnityEngine;
using System.Collections;

public class Bounce : MonoBehaviour {

	private float bounceSpeed = 1.0f;
	private float bounceAmount = 2.0f;
	/// <summary>
	/// Static so kick scripts can raise it without a reference; FixedUpdate clears it right after
	/// starting one UP run.
	/// </summary>
	public static bool ObjectCollided = false;



	IEnumerator Start1 () {
		while(true){
			var t = 0.0f;
			bounceAmount = Random.Range (1.0f, 2.3f);

			while(t < 1.0f){
				t+= Time.deltaTime*bounceSpeed;
				transform.position = new Vector3(transform.position.x, BounceUP(t)*bounceAmount, transform.position.z);
				Debug.Log ("Start position : " + transform.position.y);  

				yield return 0;
			}

			StartCoroutine ("Down");

		}
	}

	float BounceUP(float t)
	{
		return Mathf.Sin( Mathf.Clamp01(t) * Mathf.PI);

	}

	IEnumerator UP() {

		float i = 0.0f;
		float positionY = transform.position.y;
		while (i < 1.0f) {
			// Lerping from the current height with a growing factor i closes more of the remaining
			// gap each frame, so the rise eases out, and the target is drawn again each frame.
			positionY = Mathf.Lerp(positionY, Random.Range (1.0f, 2.3f), i) ;

			transform.position = new Vector3 (transform.position.x, positionY, transform.position.z);
			i += Time.deltaTime * 1f; //Move to next frame
			yield return 0;
		}

		StartCoroutine ("Down");
	}

	IEnumerator Down() {
		
		float i = 0.0f;
		float positionY = transform.position.y;
		while (i < 1.0f) {
			positionY = Mathf.Lerp(positionY, 0.0f, i);
			transform.position = new Vector3 (transform.position.x, positionY, transform.position.z);
			i += Time.deltaTime * 1f; //Move to next frame
			yield return 0;
		}


	}

	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate()
	{
		if (ObjectCollided == true) 
		{
			StartCoroutine ("UP");
			ObjectCollided = false;
			Debug.Log ("hhaahhhahhahhhahhhah");
		}
		else if (Juggling.PlayerDie == true)
		{
			Juggling.PlayerDie = false;
			Debug.Log ("hangama ho gaya");
		}

	}



	void OnCollisionEnter(Collision collision)
	{
		if ((collision.gameObject.name == "Plane")) 
		{
			Juggling.PlayerDie = true;
			Juggling.PlayerDie1 = true;
		}
	}




}
