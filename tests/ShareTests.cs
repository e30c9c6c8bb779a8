/*
 * Checks sharing the distance to Facebook and Twitter, the coin reward for it, the failure
 * messages, and the ads and rate buttons. Drive clears the flags that the tests set, drives for
 * one second and pauses, so the share buttons are reachable. LastMessage is the newest Android
 * message shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Sharing, ads and rating.
public class ShareTests {

	static string LastMessage { get { return AndroidMessage.shown.Last (); } }

	static void Drive () {
		Race.Start ();
		AndroidSocialManager.instance.posted = false;
		FB.refuseLogin = false;
		AndroidTwitterManager.Instance.failPosts = false;
		Race.Play ("speed 50.5;wait 1;tap PauseButton");
	}

	[Fact]
	public void AFacebookShareOfTheDistancePaysOnce () {
		Drive ();
		int balance = Race.Game.balance;
		Race.Play ("tap ShareFacebook");
		// After one second at 50.5 units per second, the post names 50m.
		Assert.StartsWith ("Beat my 50m in ", FB.posts.Last ());
		Assert.Equal ("Facebook: Posting Success! You got 100 coins!", LastMessage);
		Assert.Equal (balance + 100, Race.Game.balance);
		// The 100-coin reward reaches the balance, PlayerPrefs and the coin label alike.
		Assert.Equal (balance + 100, PlayerPrefs.GetInt ("balance"));
		Assert.Equal ("" + (balance + 100), Race.Game.HUDCoin.Text);
		int posts = FB.posts.Count;
		// A second share posts nothing and pays nothing, and only a message says it was already
		// shared.
		Race.Play ("tap ShareFacebook");
		Assert.Equal ("Hello: You have shared it!", LastMessage);
		Assert.Equal (posts, FB.posts.Count);
		Assert.Equal (balance + 100, Race.Game.balance);
	}

	[Fact]
	public void ATwitterShareReachesThePostingResultAndPays () {
		Drive ();
		int balance = Race.Game.balance;
		Race.Play ("tap ShareTwitter");
		Assert.StartsWith ("Beat my 50m in ", AndroidTwitterManager.Instance.posts.Last ());
		Assert.Equal ("Twitter: Posting Success! You got 100 coins!", LastMessage);
		Assert.Equal (balance + 100, Race.Game.balance);
		Assert.True (AndroidSocialManager.instance.posted);
	}

	[Fact]
	public void FailedSharesSaySoAndPayNothing () {
		Drive ();
		int balance = Race.Game.balance;
		FB.refuseLogin = true;
		Race.Play ("tap ShareFacebook");
		Assert.Equal ("Facebook: Failed to post!", LastMessage);
		AndroidTwitterManager.Instance.failPosts = true;
		Race.Play ("tap ShareTwitter");
		Assert.Equal ("Twitter: Failed to post!", LastMessage);
		Application.internetReachability = NetworkReachability.NotReachable;
		// With no network, both buttons give the same message and pay nothing.
		Race.Play ("tap ShareFacebook");
		Assert.Equal ("Network is unreachable: Please connect to the Internet", LastMessage);
		Race.Play ("tap ShareTwitter");
		Assert.Equal ("Network is unreachable: Please connect to the Internet", LastMessage);
		Assert.Equal (balance, Race.Game.balance);
		Assert.False (AndroidSocialManager.instance.posted);
	}

	[Fact]
	public void WatchAdsShowsTheRewardedAdAndRateUsOpensTheStorePage () {
		Race.Start ();
		Race.Play ("wait 0.1;tap WatchAds;tap RateUs");
		Assert.Equal ("rewardedVideo", UnityAdsHelper.shown.Last ());
		Assert.StartsWith ("market://details?id=", Application.openedURL);
	}

	[Theory]
	[InlineData (2, true, RaceMode.Offline)]
	[InlineData (8, true, RaceMode.Multiplayer)]
	[InlineData (6, false, RaceMode.Offline)]
	[InlineData (3, false, RaceMode.Offline)]
	public void ReplayShowsAnInterstitialOnItsPlayCountsAndReloadsAlone (int playCount, bool shown, RaceMode mode) {
		Race.Start ("Race", mode);
		Race.Play ("wait 0.1");
		Database.playCount = playCount;
		UnityAdsHelper.shown.Clear ();
		GameManager before = Race.Game;
		Race.Play ("tap ShowInterstitial;wait 0.1");
		// Counts 2 and 8 show an interstitial, and 3 and 6 do not. A multiplayer race keeps its
		// GameManager, while offline the scene reloads with a new one.
		Assert.Equal (shown, UnityAdsHelper.shown.Count == 1);
		Assert.Equal (mode == RaceMode.Multiplayer, before == Race.Game);
	}
}
