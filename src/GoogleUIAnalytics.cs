/*
 * Starts analytics tracking once in Awake with the tracker ID from Constants, and offers helpers
 * that send screen views, events and a sample purchase transaction through the analytics
 * singleton.
 */
using UnityEngine;

public class GoogleUIAnalytics : Singletone<GoogleUIAnalytics>
{

	// Use this for initialization
	void Awake () {
		AndroidGoogleAnalytics.instance.StartTracking();
		// set your google analytics ID;
		AndroidGoogleAnalytics.instance.SetTrackerID(Constants.googleAnalyticsKey);
	}
	
	void Start () {
	}

	public void PurchaseTackingExample() {
		AndroidGoogleAnalytics.instance.CreateTransaction("0_123456", "In-app Store", 2.1f, 0.17f, 0f, "USD");


		AndroidGoogleAnalytics.instance.CreateItem("0_123456", "Level Pack: Space", "L_789", "Game expansions", 1.99f, 1, "USD");
	}

	public void LogScreen(string ScreenName)
	{
		AndroidGoogleAnalytics.instance.SendView(ScreenName);
	}

	public void LogEvent(string LogEvent)
	{
		// All other arguments are fixed, so events differ only by the text passed in.
		AndroidGoogleAnalytics.instance.SendEvent("Category", "Action", LogEvent, 100L, "screen", "main");
	}
}
