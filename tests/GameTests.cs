/*
 * xUnit tests that drive the game through Example's command lines, or by calling the stubs
 * directly. They check the score text, HUD labels, saved preferences and the lines the stubs
 * print. Output captures that printing by swapping Console.Out for a StringWriter, and restores it
 * even when the action throws. xUnit makes a new instance per test, so the constructor's Build
 * runs before each one. One test starts the built example as a separate process and talks to it
 * through its standard input and output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class: the game keeps static state, so its tests run one after another, each on a fresh start.
public class GameTests {

	public GameTests () {
		Example.Build ();
	}

	static string Output (Action action) {
		var console = Console.Out;
		var text = new StringWriter ();
		Console.SetOut (text);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return text.ToString ();
	}

	static string Score () {
		return Example.scoreText.GetComponent<GUIText> ().text;
	}

	[Fact]
	public void TapLiftsAndKickScoresSoundsAndBounces () {
		var body = Example.ball1.GetComponent<Rigidbody> ();
		Example.Run ("tap");
		// A tap sets the mouse-down flag for one frame, and the ball's upward force must land
		// between 100 and 199. The touch check below asks the same of touch input.
		Assert.InRange (body.force.y, 100, 199);
		// The force is reset because the stub's AddForce overwrites rather than adds; otherwise
		// the touch check could pass on the tap's leftover value.
		body.force = new Vector3 ();
		Host.Touch ();
		Host.Step ();
		Assert.InRange (body.force.y, 100, 199);

		Assert.Contains ("Main Camera sounds kick", Output (() => Example.Run ("kick")));
		Assert.Equal ("1", Score ());
		Assert.Equal (5, body.velocity.y);
		var animation = Example.char2.GetComponent<Animation> ();
		Assert.True (animation.IsPlaying ("Kick"));
		Assert.Equal (2, animation["Kick"].speed);
		float highest = 0;
		// 100 steps at 0.02 seconds each is two seconds. The ball must peak between 0.95 and 2.3
		// and end within 0.05 of the ground.
		for (int i = 0; i < 100; i++) {
			Host.Step ();
			highest = Math.Max (highest, Example.ball1.transform.position.y);
		}
		Assert.InRange (highest, 0.95f, 2.3f);
		Assert.InRange (Example.ball1.transform.position.y, 0, 0.05f);
	}

	[Fact]
	public void SecondKickWithinTheTenthOfASecondDoesNotScore () {
		Example.Run ("kick");
		// Each "kick" line runs one frame, so this kick comes only 0.02 seconds after the first.
		// "wait 0.2" then runs 10 frames before the next one.
		Example.Run ("kick");
		Assert.Equal ("1", Score ());
		Example.Run ("wait 0.2");
		Example.Run ("kick");
		Assert.Equal ("2", Score ());
	}

	[Fact]
	public void SecondBallComesOnceAfterTenPointsAndScores () {
		// Ball2 must still be off at a score of 10, just before the eleventh kick, and on after
		// it.
		for (int i = 0; i < 11; i++) {
			Assert.False (Example.ball2.activeSelf);
			Example.Run ("kick");
			Example.Run ("wait 0.2");
		}
		Assert.True (Example.ball2.activeSelf);
		Example.Run ("kick2");
		Assert.Equal ("12", Score ());
		// Switched off by hand; the thirteenth point must not bring it back, so it appears only
		// once.
		Example.ball2.SetActive (false);
		Example.Run ("wait 0.2");
		Example.Run ("kick");
		Assert.False (Example.ball2.activeSelf);
	}

	[Fact]
	public void GroundEndsTheGameAndTheHudComesOneSecondLater () {
		Example.Run ("kick");
		Assert.Contains ("Char2 plays fall", Output (() => Example.Run ("ground")));
		Assert.False (Example.char2.GetComponent<Player2> ().enabled);
		// The "kick" and "ground" lines ran a frame each. The game-over screen must still be
		// hidden after 0.9 more seconds and shown after 0.2 more.
		Example.Run ("wait 0.9");
		Assert.False (Example.hud.GetComponent<HUD> ().enabled);
		Assert.False (Example.gameOver.activeSelf);
		Example.Run ("wait 0.2");
		Assert.True (Example.gameOver.activeSelf);
		var labels = Example.hud.GetComponent<HUD> ().Labels;
		// The first label shows this game's score and the second the best, which is also saved
		// under Best_Score.
		Assert.Equal ("1", labels[0].text);
		Assert.Equal ("1", labels[1].text);
		Assert.Equal (1, PlayerPrefs.GetInt ("Best_Score"));
		Example.Run ("restart");
		Assert.False (Example.gameOver.activeSelf);
	}

	[Fact]
	public void BestScoreStaysWhenNotBeaten () {
		// A saved best of 5 beats the score of 1, so it is kept and shown.
		PlayerPrefs.SetInt ("Best_Score", 5);
		Example.Run ("kick");
		Example.Run ("ground");
		Example.Run ("wait 1.1");
		Assert.Equal ("5", Example.hud.GetComponent<HUD> ().Labels[1].text);
		Assert.Equal (5, PlayerPrefs.GetInt ("Best_Score"));
	}

	[Fact]
	public void RateUsIsRecorded () {
		Assert.False (ControllerScript.hasUserRatedApp ());
		Example.Run ("rate");
		Assert.True (ControllerScript.hasUserRatedApp ());
	}

	[Fact]
	public void CrashSoundReachesTheAudioSource () {
		Assert.Contains ("Main Camera sounds crash", Output (() => Example.camera.GetComponent<AudioController> ().PlayCrashSound ()));
	}

	[Fact]
	public void StoreConnectsAtStartAndUnpaidPurchaseAndConsumeFail () {
		// Build runs again inside Output to capture the connection dialog. Purchases answer
		// unpaid, and consume fails because nothing has been put in the inventory.
		Assert.Contains ("Dialog \"Connection Responce\": 0", Output (Example.Build));
		Assert.True (GameBillingManager.isInited);
		Assert.Contains ("Dialog \"Product Purchase Failed\"", Output (() => Example.Run ("buy com.realfootball.coins100")));
		Assert.Contains ("Dialog \"Product Cousume Failed\"", Output (() => Example.Run ("consume com.realfootball.coins100")));
	}

	[Fact]
	public void PaidCoinPackIsConsumedAndRemoveAdsStaysOwned () {
		var store = AndroidInAppPurchaseManager.instance;
		// The purchases are placed straight in the inventory, since the stub's purchase never
		// pays. A successful purchase answer must consume the coins100 pack. UpdateStoreData must
		// consume coins250 but leave removeads owned.
		foreach (var SKU in new[] { "com.realfootball.coins100", "com.realfootball.coins250", "com.realfootball.removeads" })
			store.inventory.purchases.Add (new GooglePurchaseTemplate { SKU = SKU });
		store.dispatch ("on_product_purchased", new BillingResult (0, "paid", store.inventory.purchases[0]));
		Assert.False (store.inventory.IsProductPurchased ("com.realfootball.coins100"));
		GameBillingManager.UpdateStoreData ();
		Assert.False (store.inventory.IsProductPurchased ("com.realfootball.coins250"));
		Assert.True (store.inventory.IsProductPurchased ("com.realfootball.removeads"));
	}

	[Fact]
	public void SignedInPlayerSeesLeaderboardOrAchievements () {
		var leaderboard = Output (() => Example.Run ("leaderboard"));
		Assert.Contains ("leaderboards screen", leaderboard);
		Assert.DoesNotContain ("achievements screen", leaderboard);
		// Reads the private playerLabel field by reflection; it must hold the name loadPlayer set.
		var label = typeof(GooglePlayServicesManager).GetField ("playerLabel", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal (Environment.UserName, label.GetValue (Example.playServices.GetComponent<GooglePlayServicesManager> ()));
		var achievements = Output (() => Example.Run ("achievements"));
		Assert.Contains ("achievements screen", achievements);
		Assert.DoesNotContain ("leaderboards screen", achievements);
	}

	[Fact]
	public void AnalyticsHitsCarryTheTrackerId () {
		var hits = Output (() => {
			Example.Run ("screen Menu");
			Example.Run ("event Kick");
			Example.Run ("track");
		});
		// Each hit must carry the tracker id taken from Constants.googleAnalyticsKey.
		var tracker = "tracker " + Constants.googleAnalyticsKey + ": ";
		Assert.Contains (tracker + "view Menu", hits);
		Assert.Contains (tracker + "event Category/Action/Kick", hits);
		Assert.Contains (tracker + "transaction 0_123456", hits);
		Assert.Contains (tracker + "item 0_123456", hits);
	}

	[Fact]
	public void ShareReachesTheNativeSide () {
		// Runs the compiled example through dotnet as a child process. Closing its input ends
		// Main's loop, so ReadToEnd returns once the process has finished writing.
		var start = new ProcessStartInfo ("dotnet", typeof(Example).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using (var example = Process.Start (start)) {
			example.StandardInput.WriteLine ("facebook Hello");
			example.StandardInput.Close ();
			Assert.Contains ("Facebook post: Hello", example.StandardOutput.ReadToEnd ());
			example.WaitForExit ();
		}
	}

	[Fact]
	public void StoreKitAnswersUnpaidAndOnlyAPaidAnswerTurnsAdsOff () {
		var unpaid = Output (() => {
			Example.Run ("iosbuy com.realfootball.removeads");
			Example.Run ("restore");
		});
		Assert.Contains ("com.realfootball.removeads InAppFailed", unpaid);
		Assert.Contains ("RestoreFailed", unpaid);
		Assert.Equal (0, PlayerPrefs.GetInt ("isAdsDisabled"));
		// Sends the success message straight to the object with that name, as UnitySendMessage
		// does for the native side. Only this paid answer may set isAdsDisabled to 1 and hide both
		// banners.
		var paid = Output (() => GameObject.Find ("IOS_StoreKitManager").SendMessage ("InAppSuccessfull", "com.realfootball.removeads"));
		Assert.Equal (1, PlayerPrefs.GetInt ("isAdsDisabled"));
		Assert.Contains ("Revmob banner hidden", paid);
		Assert.Contains ("AdMob banner hidden", paid);
	}
}
