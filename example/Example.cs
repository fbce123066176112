// The example does the host's part that Unity's scene does: it builds the objects the scripts look up by name
// and tag, then turns each typed line into a tap, a contact, a button press or a store call, runs the frames
// and prints the game's status.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Build must run before Run or Status, because both read the static object fields that Build fills
/// in.
/// </summary>
public static class Example {

	/// <summary>
	/// Unknown first words print this list. Each entry is a command word, and an upper-case word
	/// after it stands for the argument Run passes on.
	/// </summary>
	public const string Lines = "tap, kick, kick2, ground, wait S, restart, rate, buy SKU, consume SKU, leaderboard, achievements, screen NAME, event NAME, track, facebook TEXT, twitter TEXT, iosbuy ID, restore";
	public static GameObject camera, foot, hud, gameOver, char2, ball1, ball2, plane, scoreText, ui, storeKit, playServices;

	// A fresh start of the game: the scene, the scripts' static values, and the store screen's init.
	public static void Build () {
		// Clearing first matters when Build runs again, as the tests' constructor does each time.
		// Without it GameObject.Find, which returns the first match in the scene list, would still
		// find the previous start's objects.
		Host.Clear ();
		TriggerEnter.Score = 0;
		Bounce.ObjectCollided = false;
		Juggling.PlayerDie = false;
		Juggling.PlayerDie1 = false;

		camera = new GameObject ("Main Camera");
		camera.AddComponent<AudioSource> ();
		// The clip names are what the sound lines print: AudioSource prints its object's name,
		// giving "Main Camera sounds kick".
		camera.AddComponent<AudioController> ().Audios = new[] { new AudioClip ("kick"), new AudioClip ("crash") };
		// The foot comes first: TriggerEnter.Start switches the HUD off before HUD's own Start runs.
		foot = new GameObject ("Foot");
		foot.AddComponent<TriggerEnter> ();
		foot.AddComponent<Collide2> ();
		gameOver = new GameObject ("Game Over");
		// As an inactive object it is skipped by GameObject.Find, so scripts can reach it only
		// through a held reference such as HUD.Objects.
		gameOver.SetActive (false);
		hud = new GameObject ("HUD");
		var script = hud.AddComponent<HUD> ();
		script.Labels = new[] { hud.AddComponent<UILabel> (), hud.AddComponent<UILabel> () };
		script.Objects = new[] { gameOver };
		char2 = new GameObject ("Char2");
		char2.AddComponent<Animation> ();
		char2.AddComponent<Player2> ();
		ball1 = new GameObject ("Ball1") { tag = "Ball1" };
		ball1.AddComponent<Rigidbody> ();
		ball1.AddComponent<Bounce> ();
		ball1.AddComponent<FootHit> ();
		ball2 = new GameObject ("Ball2") { tag = "Ball2" };
		ball2.AddComponent<Rigidbody> ();
		// Ball2 starts inactive, so lookups by name or tag skip it; Score is given the reference
		// directly on the next lines.
		ball2.SetActive (false);
		plane = new GameObject ("Plane");
		scoreText = new GameObject ("Score");
		scoreText.AddComponent<GUIText> ();
		scoreText.AddComponent<Score> ().Ball2 = ball2;
		ui = new GameObject ("UI") { tag = "UI" };
		ui.AddComponent<RevmobUIManager> ();
		storeKit = new GameObject ("StoreKit");
		storeKit.AddComponent<IOS_StoreKitManagerScript> ();
		playServices = new GameObject ("Google Play");
		playServices.AddComponent<GooglePlayServicesManager> ();
		// The store's init runs before the first frame, so its connection dialog is printed during
		// Build itself.
		GameBillingManager.init ();
		// This one frame runs every Start, in the order the objects were added, so the first
		// Status already shows the started scripts.
		Host.Step ();
	}

	public static string Status () {
		var script = hud.GetComponent<HUD> ();
		return string.Format ("score {0} | best {1} | Ball1 height {2:0.00} | Ball2 {3} | HUD {4} | game over {5} | labels {6}/{7} | rated {8}",
			scoreText.GetComponent<GUIText> ().text, PlayerPrefs.GetInt ("Best_Score"), ball1.transform.position.y,
			ball2.activeSelf ? "on" : "off", script.enabled ? "on" : "off", gameOver.activeSelf ? "shown" : "hidden",
			script.Labels[0].text, script.Labels[1].text, ControllerScript.hasUserRatedApp () ? "yes" : "no");
	}

	public static void Run (string line) {
		// The line splits at the first space only, so "facebook Hello world" gives the command
		// "facebook" and the argument "Hello world". An empty line gives an empty command and
		// falls to the default.
		var words = line.Trim ().Split (new[] { ' ' }, 2);
		var arg = words.Length > 1 ? words[1] : "";
		float seconds = 0;
		switch (words[0]) {
		case "tap": Host.Tap (); break;
		case "kick": Host.Contact (foot, ball1); char2.SendMessage ("Rightplayer"); break;
		case "kick2": Host.Contact (foot, ball2); break;
		case "ground": Host.Contact (ball1, plane); break;
		// The invariant culture makes "0.2" parse the same on every machine. A malformed number
		// throws out of Run, and Main does not catch it.
		case "wait": seconds = float.Parse (arg, CultureInfo.InvariantCulture); break;
		case "restart": HUD.Restart = true; break;
		case "rate": ControllerScript.userHasRatedApp (); break;
		case "buy": GameBillingManager.purchase (arg); break;
		case "consume": GameBillingManager.consume (arg); break;
		case "leaderboard":
		// The command word itself is passed on, so the manager gets "leaderboard" or
		// "achievements".
		case "achievements": playServices.GetComponent<GooglePlayServicesManager> ().intializeGooglePlayServices (words[0]); break;
		case "screen": GoogleUIAnalytics.instance.LogScreen (arg); break;
		case "event": GoogleUIAnalytics.instance.LogEvent (arg); break;
		case "track": GoogleUIAnalytics.instance.PurchaseTackingExample (); break;
		case "facebook": IOS_SocialPluginManagerScript.PostOnFacebook (arg, true); break;
		case "twitter": IOS_SocialPluginManagerScript.PostOnTwitter (arg, true); break;
		case "iosbuy": IOS_StoreKitManagerScript.PurchaseItem (arg); break;
		case "restore": IOS_StoreKitManagerScript.RestoreProducts (); break;
		// Returning here skips Host.Run, so an unknown line runs no frame and prints no status.
		default: Console.WriteLine ("lines: " + Lines); return;
		}
		// "wait 0.2" gives 0.2 / 0.02 = 10 frames. Every other command has 0 seconds, which still
		// runs one frame.
		Host.Run (seconds);
		Console.WriteLine (Status ());
	}

	static void Main () {
		Build ();
		Console.WriteLine (Status ());
		string line;
		// ReadLine gives null when input closes, which ends the program; the share test relies on
		// this by closing standard input.
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}
}
