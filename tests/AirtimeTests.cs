/*
 * Checks, through scripted race commands, how time in the air and flips turn into coins, HUD text
 * and achievements, when the level banner appears, and when a play session is tracked. Each test
 * loads a fresh scene with Race.Start, feeds semicolon-separated steps to Race.Play, then reads
 * the game's singletons. The GooglePlayManager unlock list outlives a test, so the tests that
 * check it clear it first.
 */
using UnityEngine;
using Xunit;

// Airtime and flips, the level banner, play sessions.
public class AirtimeTests {

	static SpriteText Bonus { get { return Race.Game.HUDBonus.GetComponent<SpriteText> (); } }

	[Fact]
	public void LandingPaysTheAirtimeIntoTheHud () {
		Race.Start ();
		Race.Play ("ground;wait 0.1;air;wait 1.5");
		// The bonus text is already shown while airborne, but cash stays 0 until the landing. The
		// "+ 2" prefix fits the 24 or 25 coins paid after 1.5 s, and the range allows for frame
		// timing.
		Assert.StartsWith ("AIRTIME\n+ 2", Bonus.Text);
		Assert.Equal (0, Race.Game.cash);
		Race.Play ("ground;wait 0.1");
		Assert.InRange (Race.Game.cash, 24, 25);
		// The coin label shows cash plus the stored balance.
		Assert.Equal ("" + (Race.Game.cash + Race.Game.balance), Race.Game.HUDCoin.Text);
	}

	[Fact]
	public void UnderOneSecondInTheAirPaysNothing () {
		Race.Start ();
		// 0.9 s in the air, under one second, must leave both the cash and the bonus text empty.
		Race.Play ("ground;wait 0.1;air;wait 0.9;ground;wait 0.1");
		Assert.Equal (0, Race.Game.cash);
		Assert.Equal ("", Bonus.Text);
	}

	[Theory]
	[InlineData (false, true)]
	[InlineData (true, false)]
	public void AmazingAirtimeUnlocksTheJumperUnlessTheSignInFailed (bool failedLogin, bool unlocked) {
		Race.Start ();
		// With failedLogin true the achievement must stay locked, though the coins are still paid.
		AndroidGameCenterManager.instance.failedLogin = failedLogin;
		GooglePlayManager.Instance.unlocked.Clear ();
		Race.Play ("ground;wait 0.1;air;wait 4.3");
		Assert.StartsWith ("AMAZING AIRTIME", Bonus.Text);
		Race.Play ("ground;wait 0.1");
		Assert.True (Race.Game.cash > 200);
		Assert.Equal (unlocked, GooglePlayManager.Instance.unlocked.Contains ("achievement_the_jumper"));
	}

	[Fact]
	public void TwoFlipsPayFiftyEachAndMakeAFlipMaster () {
		Race.Start ();
		GooglePlayManager.Instance.unlocked.Clear ();
		// Turning through 215 and then 330 degrees counts as one flip, paid 50 and shown by the
		// back-flip particle. Turning on through 215 to 10 pays another 50 and shows the
		// front-flip particle.
		Race.Play ("ground;wait 0.1;air;angle 215;wait 0.1;angle 330;wait 0.1");
		Assert.Equal (50, Race.Game.cash);
		Assert.Equal (1, Race.Game.backFlipParticle.particleCount);
		Race.Play ("angle 215;wait 0.1;angle 10;wait 0.1");
		Assert.Equal (100, Race.Game.cash);
		Assert.Equal (1, Race.Game.frontFlipParticle.particleCount);
		// The achievement is checked only after the landing, about 1.7 s after take-off.
		Race.Play ("wait 1.3;ground;wait 0.1");
		Assert.Contains ("achievement_the_flip_master", GooglePlayManager.Instance.unlocked);
	}

	[Fact]
	public void EachFiveHundredMetresCompletesALevel () {
		Race.Start ();
		// 50 units per second for 10.1 s covers about 505 m, just past the first 500 m mark, so
		// the banner names 1000 m as the next goal. Offline, the position status stays hidden and
		// no coins are paid.
		Race.Play ("speed 50;wait 10.1");
		LevelCompleteView view = Race.Game.GUIList.levelCompleted;
		Assert.Equal ("Level 1 Completed!", view.levelComplete.GetComponent<SpriteText> ().Text);
		Assert.Equal ("Next Level : 1000m", view.nextLevel.GetComponent<SpriteText> ().Text);
		Assert.False (view.status.gameObject.activeInHierarchy);
		// playedState -1 means the next-level animation has not played yet. It starts within a
		// further 1.7 s.
		Assert.Equal (-1, view.nextLevel.GetComponent<Animator> ().playedState);
		Race.Play ("wait 1.7");
		Assert.Equal (0, view.nextLevel.GetComponent<Animator> ().playedState);
		Assert.Equal (0, Race.Game.cash);
		view.ShowChallenge (1500);
		Assert.Equal ("Beat your enemy at 1500m!", view.beatChallenge.GetComponent<SpriteText> ().Text);
	}

	[Theory]
	[InlineData (0f, "1st Position (+100 Coins)", 100)]
	[InlineData (900f, "2nd Position (+10 Coins)", 10)]
	public void AMultiplayerLevelPaysByPosition (float opponentAhead, string status, int coins) {
		Race.Start ("Race", RaceMode.Multiplayer);
		// A multiplayer race starts only after ClientReady and VehicleInfo arrive. The opponent is
		// then put in the same lane at z 0 or 900 before the level ends, which decides first or
		// second place.
		Race.Play ("wait 0.1;rpc ClientReady;rpc VehicleInfo 0");
		Transform opponent = Engine.Find ("Motorcycle(Clone)").transform;
		opponent.position = new Vector3 (-4f, 0f, opponentAhead);
		Race.Play ("speed 50;wait 10.1");
		Assert.Equal (status, Race.Game.GUIList.levelCompleted.status.Text);
		Assert.Equal (coins, Race.Game.cash);
	}

	[Fact]
	public void ARaceTracksAPlaySessionUntilItsEnd () {
		Race.Start ();
		Race.Play ("wait 0.1");
		// While a run goes on, the tracked session time is positive. A crash ends the tracking, so
		// the stop call returns 0.
		Assert.True (AndroidBridge.StopTrackPlaySession () > 0);
		Race.Start ();
		Race.Play ("wait 0.1;hit Rock");
		Assert.Equal (0, AndroidBridge.StopTrackPlaySession ());
	}
}
