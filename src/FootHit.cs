using UnityEngine;

public class FootHit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButtonDown (0) || (Input.touchCount > 0 && Input.touches [0].phase == TouchPhase.Began)) {

			// Integer Range excludes the maximum, so the force is 100 to 199.
			int forcePow = Random.Range(100, 200);
			GetComponent<Rigidbody>().AddForce (forcePow * Vector3.up);

		}
	}
}
