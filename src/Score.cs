using UnityEngine;

public class Score : MonoBehaviour {

	public GameObject Ball2;
	bool RunOnce;

	// Use this for initialization
	void Start () {
		RunOnce = true;

	}
	
	// Update is called once per frame
	void Update () {
		GetComponent <GUIText> ().text = string.Format ("{0}", TriggerEnter.Score);
		// RunOnce makes the second ball appear once, at the eleventh point.
		if (TriggerEnter.Score > 10 && HUD.GameOver == false && RunOnce == true) 
		{
			Ball2.SetActive(true);
			RunOnce = false;
		}
	}
}
