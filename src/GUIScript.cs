/*
 * Button handlers for a rewarded ad, replaying the current scene, and opening the store page.
 */
using UnityEngine;

public class GUIScript : MonoBehaviour {
	
	private string rateUrl ;
	// Use this for initialization
	void Start () {
		rateUrl = @"market://details?id=com.sylanor.miniracingadventures";
		 
	}
	
	void WatchAds(){
		UnityAdsHelper.ShowAd ("rewardedVideo", true);
	}
	
	void ShowInterstitial (){
		Debug.Log ("Replay Button. World : " + GameManager.instance.levelIdx);
		// Even play counts not divisible by six show an ad: 2, 4 and 8 do, 6 and 12 do not.
		if (Database.playCount % 2 == 0 && Database.playCount % 6 != 0   ) {
			Database.ShowInterstitials () ;
			Debug.Log ("Showing Interstitial");
		}
		if (Database.racemode != RaceMode.Multiplayer) {
			Application.LoadLevel (Application.loadedLevelName)	;
		} 
	}
	
	void RateUs () {
		Application.OpenURL (rateUrl) ;
	}
}
