using UnityEngine;

/// <summary>
/// The player's settings and the setup of the next race, shared by every scene.
/// </summary>
public static class Database {

	public static RaceMode racemode = RaceMode.Offline;
	public static CONTROL control = CONTROL.TILT;
	public static bool isBattle = false;
	public static bool againstGhost = false;
	// Races started since the game started.
	public static int playCount = 0;
	public static bool isSFXon = true;
	public static int adsReward = 100;

	/// <summary>
	/// The stored "isReturned" that the tutorial writes: set when the player left a race for the
	/// garage.
	/// </summary>
	public static bool isReturned {
		get {
			return PlayerPrefs.GetInt ("isReturned") == 1;
		}
		set {
			PlayerPrefs.SetInt ("isReturned", value ? 1 : 0);
		}
	}

	public static void ShowInterstitials () {
		UnityAdsHelper.ShowAd ("video", false);
	}
}
