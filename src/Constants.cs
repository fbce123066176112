using UnityEngine;

public class Constants {

	// set your google analytics ID
	public static string googleAnalyticsKey = "YOUR_GOOGLE_ANALYTICS_ID";

	public static void disableAds()
	{
		PlayerPrefs.SetInt ("isAdsDisabled", 1);
		PlayerPrefs.Save ();
	}
}
