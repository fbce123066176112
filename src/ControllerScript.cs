/*
 * Persists a rated-the-app flag in PlayerPrefs; a missing key reads as 0, which means not rated.
 */
using UnityEngine;

public class ControllerScript : MonoBehaviour {

	public static void userHasRatedApp()
	{
		PlayerPrefs.SetInt ("isRatesUS", 1);
		PlayerPrefs.Save ();
	}

	public static bool hasUserRatedApp()
	{
		if (PlayerPrefs.GetInt ("isRatesUS",0) == 1)
			return true;
		else
			return false;
	}
}
