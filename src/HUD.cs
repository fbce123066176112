/*
 * Shows the current and best scores and switches its Objects on at start and off when Restart is
 * raised. Each frame it stores a higher score under Best_Score and then shows the stored best.
 */
using UnityEngine;

public class HUD : MonoBehaviour {

	public UILabel[] Labels;
	public GameObject[] Objects;
	public static bool Restart;


	public static bool GameOver = false;

	// Use this for initialization
	void Start () 
	{
		Restart = false;
		foreach(GameObject obj in Objects)
			obj.SetActive( true);
	}
	
	// Update is called once per frame
	void Update () {

		Labels [0].text = string.Format ("{0}", TriggerEnter.Score);

		// A missing Best_Score reads as 0, so the first positive score becomes the best.
		if (TriggerEnter.Score > PlayerPrefs.GetInt ("Best_Score")) {
			PlayerPrefs.SetInt ("Best_Score", TriggerEnter.Score);
			Labels [1].text = string.Format ("{0}",PlayerPrefs.GetInt ("Best_Score"));
		} else
			Labels [1].text = string.Format ("{0}",PlayerPrefs.GetInt ("Best_Score"));

		if (Restart == true) {
			Restart = false;
			foreach(GameObject obj in Objects)
				obj.SetActive(false);

		}
	}
}
