/*
 * Connects to Google Play game services on request and opens the leaderboard or achievements
 * screen. intializeGooglePlayServices subscribes handlers on the connection and manager
 * singletons, loads the player at once if already connected, starts the connection, and shows the
 * screen named by task when the connection check passes. Connection and player events keep
 * playerLabel current, and OnDestroy removes the handlers that initialization added.
 */
using UnityEngine;

public class GooglePlayServicesManager : MonoBehaviour {

    string playerLabel = "Player disconnected";
    int score = 100;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// task picks the screen: "leaderboard" or "achievements"; any other value only starts the
	/// connection.
	/// </summary>
	public void intializeGooglePlayServices(string task)
    {
        Singletone<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);
        Singletone<GooglePlayConnection>.instance.addEventListener("player_disconnected", OnPlayerDisconnected);
        Singletone<GooglePlayConnection>.instance.addEventListener("connection_initialized", OnConnect);

        Singletone<GooglePlayManager>.instance.addEventListener("achievement_updated", OnAchivmentUpdated);
        Singletone<GooglePlayManager>.instance.addEventListener("player_loaded", OnPlayerInfoLoaded);
        Singletone<GooglePlayManager>.instance.addEventListener("score_submited", OnScoreSubmited);

        // An existing connection gets the same player load that a player_connected event would
        // trigger.
        if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
            OnPlayerConnected();
        }

        Singletone<GooglePlayConnection>.instance.start(5);


        // The screen opens only if the connection check passes at this moment; otherwise nothing
        // opens on this call.
        if (GooglePlayConnection.CheckState() == true && task == "leaderboard")
        {
            Singletone<GooglePlayManager>.instance.showLeaderBoardsUI();
        }
        else if (GooglePlayConnection.CheckState() == true && task == "achievements")
        {
            Singletone<GooglePlayManager>.instance.showAchivmentsUI();
        }

    }

    /// <summary>
    /// Handles connection_initialized by asking the connection to connect.
    /// </summary>
    void OnConnect()
    {
        Debug.Log("OnConnect");
        Singletone<GooglePlayConnection>.instance.connect();
    }


    void OnGUI() {
    }

    void OnAchivmentsLoaded (CEvent e) {
        Singletone<GooglePlayManager>.instance.removeEventListener("achievements_loaded", OnAchivmentsLoaded);
        GooglePlayResult result = e.data as GooglePlayResult;
        
        if(result.isSuccess){
            AndroidNative.showMessage ("OnAchivmentsLoaded", "Total Achivments: " + GooglePlayManager.instance.achievements.Count.ToString());
        } else {
            AndroidNative.showMessage("OnAchivmentsLoaded error: ", result.message);
        }
    }

    /// <summary>
    /// Shows the achievement id and status message for each achievement_updated event.
    /// </summary>
    void OnAchivmentUpdated(CEvent e) {
        GooglePlayResult result = e.data as GooglePlayResult;
        AndroidNative.showMessage ("OnAchivmentUpdated ", "Id: " + result.achievementId + "\n status: " + result.message);
    }

    void OnLeaderBoardsLoaded(CEvent e) {
        Singletone<GooglePlayManager>.instance.removeEventListener("leaderboards_loeaded", OnLeaderBoardsLoaded);
        GooglePlayResult result = e.data as GooglePlayResult;

        if(!result.isSuccess){
            AndroidNative.showMessage("OnLeaderBoardsLoaded error: ", result.message);
        }
    }

    void OnScoreSubmited(CEvent e) {

    }

    void OnPlayerInfoLoaded (CEvent e) {
        GooglePlayResult result = e.data as GooglePlayResult;
        // On success playerLabel takes the loaded player's name; on failure it holds the error
        // message instead.
        if(result.isSuccess){
            playerLabel = GooglePlayManager.instance.player.name;
        } else {
            playerLabel ="error: " + result.message;
        }
    }

    void OnPlayerDisconnected () {
        playerLabel = "Player disconnected";
    }

    void OnPlayerConnected() {
        GooglePlayManager.instance.loadPlayer();
    }

    /// <summary>
    /// The IsDestroyed checks skip singletons that are already gone while handlers are removed.
    /// </summary>
    void OnDestroy() {
        if(!Singletone<GooglePlayConnection>.IsDestroyed) {
            Singletone<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected);
            Singletone<GooglePlayConnection>.instance.removeEventListener("player_disconnected", OnPlayerDisconnected);
            Singletone<GooglePlayConnection>.instance.removeEventListener("connection_initialized", OnConnect);
        }

        if(!Singletone<GooglePlayManager>.IsDestroyed) {
            Singletone<GooglePlayManager>.instance.removeEventListener("achievement_updated", OnAchivmentUpdated);

            Singletone<GooglePlayManager>.instance.removeEventListener("player_loaded", OnPlayerInfoLoaded);
            Singletone<GooglePlayManager>.instance.removeEventListener("score_submited", OnScoreSubmited);
        }

    }
}
