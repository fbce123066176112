// Stand-ins for the plug-ins and services the scripts call, which can't be had here: NGUI's label, the Revmob
// and AdMob banners, and the Android plug-in (its events, Google Play billing, Google Play sign-in, Google
// Analytics, dialogs). Each says on standard output what it shows or sends. The billing stand-in answers
// unpaid and its inventory starts empty: nothing but a test's own call puts a purchase there.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class RevmobUIManager : MonoBehaviour {
	public void HideRevmobBanner () {
		Debug.Log ("Revmob banner hidden");
	}
}

public class AdMobManager {
	public static AdMobManager instance = new AdMobManager ();

	public void hide () {
		Debug.Log ("AdMob banner hidden");
	}
}

public class CEvent {
	public string name;
	public object data;
}

public class EventDispatcher : MonoBehaviour {
	Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>> ();

	List<Delegate> Listeners (string eventName) {
		if (!listeners.ContainsKey (eventName))
			listeners[eventName] = new List<Delegate> ();
		return listeners[eventName];
	}

	public void addEventListener (string eventName, Action listener) {
		Listeners (eventName).Add (listener);
	}

	public void addEventListener (string eventName, Action<CEvent> listener) {
		Listeners (eventName).Add (listener);
	}

	public void removeEventListener (string eventName, Action listener) {
		Listeners (eventName).Remove (listener);
	}

	public void removeEventListener (string eventName, Action<CEvent> listener) {
		Listeners (eventName).Remove (listener);
	}

	public void dispatch (string eventName, object data = null) {
		var e = new CEvent { name = eventName, data = data };
		foreach (var listener in Listeners (eventName).ToArray ()) {
			if (listener is Action plain)
				plain ();
			else
				((Action<CEvent>) listener) (e);
		}
	}
}

// One object of each such type, found or made the first time it is asked for; a fresh start drops it.
public class Singletone<T> : EventDispatcher where T : MonoBehaviour, new() {
	static T _instance;

	public static T instance {
		get {
			if (IsDestroyed) {
				var obj = GameObject.Find (typeof(T).Name) ?? new GameObject (typeof(T).Name);
				_instance = obj.GetComponent<T> () ?? obj.AddComponent<T> ();
			}
			return _instance;
		}
	}

	public static bool IsDestroyed {
		get { return _instance == null || !GameObject.scene.Contains (_instance.gameObject); }
	}
}

public class AndroidMessage {
	public static void Create (string title, string message) {
		Debug.Log ("Dialog \"" + title + "\": " + message);
	}
}

public class AndroidNative {
	public static void showMessage (string title, string message) {
		AndroidMessage.Create (title, message);
	}
}

public class GooglePurchaseTemplate {
	public string SKU;
}

public class BillingResult {
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
	public bool isSuccess { get { return response == 0; } }

	public BillingResult (int response, string message, GooglePurchaseTemplate purchase = null) {
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}
}

public class AndroidInventory {
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate> ();

	public bool IsProductPurchased (string SKU) {
		return purchases.Exists (p => p.SKU == SKU);
	}
}

public class AndroidInAppPurchaseManager : Singletone<AndroidInAppPurchaseManager> {
	List<string> products = new List<string> ();
	public AndroidInventory inventory = new AndroidInventory ();

	public void addProduct (string SKU) {
		products.Add (SKU);
	}

	/// <summary>
	/// The key is ignored and setup success is dispatched before this returns; the Android plug-in
	/// instead hands the key to Google Play billing and reports setup later.
	/// </summary>
	public void loadStore (string base64EncodedPublicKey) {
		dispatch ("on_billing_setup_finished", new BillingResult (0, "Setup successful."));
	}

	public void retrieveProducDetails () {
		dispatch ("on_retrieve_produc_finished", new BillingResult (0, products.Count + " products"));
	}

	public void purchase (string SKU) {
		dispatch ("on_product_purchased", new BillingResult (1, "User canceled: " + SKU + " is not paid."));
	}

	public void consume (string SKU) {
		var owned = inventory.purchases.Find (p => p.SKU == SKU);
		if (owned == null) {
			dispatch ("on_product_consumed", new BillingResult (8, "Item not owned: " + SKU));
		} else {
			inventory.purchases.Remove (owned);
			dispatch ("on_product_consumed", new BillingResult (0, "Consumed: " + SKU, owned));
		}
	}
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnection : Singletone<GooglePlayConnection> {
	public static GPConnectionState state = GPConnectionState.STATE_UNCONFIGURED;

	public static bool CheckState () {
		return state == GPConnectionState.STATE_CONNECTED;
	}

	public void start (int clientsToUse) {
		if (state == GPConnectionState.STATE_UNCONFIGURED) {
			state = GPConnectionState.STATE_DISCONNECTED;
			dispatch ("connection_initialized");
		}
	}

	/// <summary>
	/// Connects at once, with no sign-in step, and sets the static state that CheckState reads.
	/// </summary>
	public void connect () {
		state = GPConnectionState.STATE_CONNECTED;
		dispatch ("player_connected");
	}
}

public class GooglePlayerTemplate {
	public string name;
}

public class GooglePlayResult {
	public bool isSuccess = true;
	public string message;
	public string achievementId;
}

public class GooglePlayManager : Singletone<GooglePlayManager> {
	public GooglePlayerTemplate player;
	public List<string> achievements = new List<string> ();

	public void loadPlayer () {
		// The player's name is the local account name, not one loaded from Google Play; the
		// sign-in test compares against it.
		player = new GooglePlayerTemplate { name = Environment.UserName };
		Debug.Log ("Google Play: signed in as " + player.name);
		dispatch ("player_loaded", new GooglePlayResult ());
	}

	public void showLeaderBoardsUI () {
		Debug.Log ("Google Play: leaderboards screen");
	}

	public void showAchivmentsUI () {
		Debug.Log ("Google Play: achievements screen");
	}
}

public class AndroidGoogleAnalytics : Singletone<AndroidGoogleAnalytics> {
	string trackerID;

	public void StartTracking () {
		Debug.Log ("Analytics: tracking started");
	}

	public void SetTrackerID (string trackingID) {
		trackerID = trackingID;
	}

	public void CreateTransaction (string transactionID, string affiliation, float revenue, float tax, float shipping, string currencyCode) {
		Hit ("transaction " + transactionID + " " + affiliation + " " + revenue + " " + currencyCode);
	}

	public void CreateItem (string transactionID, string name, string SKU, string category, float price, int quantity, string currencyCode) {
		Hit ("item " + transactionID + " " + name + " " + SKU + " " + price + " " + currencyCode + " x" + quantity);
	}

	public void SendView (string screenName) {
		Hit ("view " + screenName);
	}

	public void SendEvent (string category, string action, string label, long value, string key, string val) {
		Hit ("event " + category + "/" + action + "/" + label + " " + value);
	}

	void Hit (string hit) {
		Debug.Log ("Analytics hit, tracker " + trackerID + ": " + hit);
	}
}
