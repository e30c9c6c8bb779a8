/*
 * Checks the pause menu, Escape handling, the dialog box layouts, the respawn, retry and quit
 * buttons, and the black screen's fade. Alpha reads the black screen's material alpha, which
 * pausing dims to 0.7. Tests that read it first wait 1.3 s, by which time the opening fade from
 * black has reached 0 (see the last test). PauseMenu is the object that pausing shows.
 */
using UnityEngine;
using Xunit;

// The pause menu, the dialog box, the fade.
public class PauseTests {

	static float Alpha { get { return Race.Game.GUIList.blackScreen.renderer.material.color.a; } }
	static GameObject PauseMenu { get { return Engine.Find ("Pause").GetComponent<PauseButtonController> ().pauseParent; } }

	[Fact]
	public void PauseStopsTimeHidesTheGuiAndDimsUntilResumed () {
		Race.Start ();
		Race.Play ("wait 1.3;tap PauseButton;wait 0.3");
		// Pausing sets the time scale to 0, hides the move buttons and dims the screen. Resuming
		// reverses all three.
		Assert.Equal (0f, Time.timeScale);
		Assert.False (Race.Game.GUIList.moveButtons.IsVisible ());
		Assert.Equal (0.7f, Alpha, 3);
		Assert.True (PauseMenu.activeInHierarchy);
		Race.Play ("tap Resume;wait 0.5");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Race.Game.GUIList.moveButtons.IsVisible ());
		Assert.Equal (0f, Alpha, 3);
		Assert.False (PauseMenu.activeInHierarchy);
	}

	[Fact]
	public void AsRespawnThePauseButtonLiftsTheVehicle () {
		Race.Start ();
		// With asRespawn set, the pause button does not pause. It lifts the vehicle to y 20, stops
		// its forward speed and leaves time running.
		Engine.Find ("Pause").GetComponent<PauseButtonController> ().asRespawn = true;
		Race.Play ("wait 0.1;speed 5;wait 0.1;tap PauseButton");
		Assert.Equal (20f, Race.Vehicle.body.position.y);
		Assert.Equal (0f, Race.Vehicle.body.velocity.z);
		Assert.Equal (1f, Time.timeScale);
	}

	[Theory]
	[InlineData (2, true)]
	[InlineData (6, false)]
	public void RetryReloadsTheRaceWithAnInterstitialOnItsPlayCounts (int playCount, bool shown) {
		Race.Start ();
		Race.Play ("wait 0.1;tap PauseButton");
		// The play count is set after pausing and before Retry. Retry adds one to it and reloads
		// the scene with a new GameManager, and the test expects an interstitial at count 2 but
		// not at 6.
		Database.playCount = playCount;
		UnityAdsHelper.shown.Clear ();
		GameManager before = Race.Game;
		Race.Play ("tap Retry;wait 0.1");
		Assert.Equal (shown, UnityAdsHelper.shown.Count == 1);
		Assert.NotSame (before, Race.Game);
		Assert.Equal ("Race", Application.loadedLevelName);
		Assert.Equal (playCount + 1, Database.playCount);
	}

	[Theory]
	[InlineData ("Race", true)]
	[InlineData ("Tutorial", false)]
	public void QuitGoesToTheGarage (string scene, bool returned) {
		Race.Start (scene);
		// Quitting from the race marks the player as returned, both in Database and in
		// PlayerPrefs. Quitting from the tutorial leaves the mark at 0.
		Race.Play ("wait 1.3;tap PauseButton;tap Quit;wait 0.1");
		Assert.Equal ("Garage", Application.loadedLevelName);
		Assert.Equal (returned, Database.isReturned);
		Assert.Equal (returned ? 1 : 0, PlayerPrefs.GetInt ("isReturned"));
	}

	[Fact]
	public void EscapeClosesTheTopLayerFirstAndOtherwisePauses () {
		Race.Start ();
		PauseButtonController pause = Engine.Find ("Pause").GetComponent<PauseButtonController> ();
		// With the dialog open over the pause menu, Escape closes only the dialog.
		Race.Play ("wait 0.1;tap PauseButton;tap ShowDialog;key Escape");
		Assert.False (pause.dialogBox.activeInHierarchy);
		Assert.True (PauseMenu.activeInHierarchy);
		// The disconnect dialog is opened by hand. Escape then closes it together with the pause
		// menu and restores the time scale.
		pause.disconnectDialogBox.SetActive (true);
		Race.Play ("key Escape");
		Assert.False (pause.disconnectDialogBox.activeInHierarchy);
		Assert.False (PauseMenu.activeInHierarchy);
		Assert.Equal (1f, Time.timeScale);
		// With nothing open, Escape opens and closes the pause menu. After a crash it no longer
		// opens it.
		Race.Play ("key Escape");
		Assert.True (PauseMenu.activeInHierarchy);
		Race.Play ("key Escape");
		Assert.False (PauseMenu.activeInHierarchy);
		Race.Play ("hit Rock;key Escape");
		Assert.False (PauseMenu.activeInHierarchy);
	}

	[Fact]
	public void EscapeNeverPausesAMultiplayerRace () {
		Race.Start ("Race", RaceMode.Multiplayer);
		Race.Play ("wait 0.1;key Escape");
		Assert.False (PauseMenu.activeInHierarchy);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void EachDialogLayoutSetsItsTextsButtonsAndTarget () {
		Race.Start ();
		Race.Play ("wait 0.1;tap PauseButton;tap ShowDialog");
		DialogueBox dialog = Engine.Find ("DialogBox").GetComponent<DialogueBox> ();
		// With both buttons shown, OK sits at x 240. The single-button daily bonus layout centres
		// it at 0.
		dialog.SwitchToCarConfirmation ();
		Assert.Equal ("Confirm", dialog.title.Text);
		Assert.Equal ("Do you want to buy this vehicle?", dialog.body.Text);
		Assert.True (dialog.noButton.gameObject.activeInHierarchy);
		Assert.Equal ("BuyCar", dialog.okButton.methodToInvoke);
		Assert.Equal (240f, dialog.okButton.transform.localPosition.x);
		// The upgrade layout changes the OK target, but the test expects the body text to stay as
		// the vehicle layout left it.
		dialog.SwitchToUpgradeConfirmation (9);
		Assert.Equal ("Do you want to buy this vehicle?", dialog.body.Text);
		Assert.Equal ("BuyUpgrade", dialog.okButton.methodToInvoke);
		dialog.SwitchToDailyBonus (300);
		Assert.Equal ("Daily Bonus", dialog.title.Text);
		Assert.Equal ("You got Daily Bonus : 300 coins", dialog.body.Text);
		Assert.False (dialog.noButton.gameObject.activeInHierarchy);
		Assert.Equal (0f, dialog.okButton.transform.localPosition.x);
		dialog.SwitchToInfo (3);
		Assert.Equal ("Info", dialog.title.Text);
		Assert.StartsWith ("Play live against a random player", dialog.body.Text);
		// Tapping OK hides the whole dialog.
		Race.Play ("tap DialogBox/OK");
		Assert.False (dialog.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TheBlackScreenFadesFromBlackThenOutAndIn () {
		// The scene opens fully black, is about half faded at 0.6 s and clear by 1.3 s. FadeOut
		// returns it to black, while FadeIn stops at 0.7 rather than 0.
		Race.Start ();
		Assert.Equal (1f, Alpha);
		Race.Play ("wait 0.6");
		Assert.InRange (Alpha, 0.4f, 0.6f);
		Race.Play ("wait 0.7");
		Assert.Equal (0f, Alpha);
		FadeFromBlack fade = Race.Game.GUIList.blackScreen.GetComponent<FadeFromBlack> ();
		fade.FadeOut ();
		Race.Play ("wait 1.3");
		Assert.Equal (1f, Alpha);
		fade.FadeIn ();
		Race.Play ("wait 1.3");
		Assert.Equal (0.7f, Alpha, 3);
	}
}
