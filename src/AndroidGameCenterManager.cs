using UnityEngine;

/// <summary>
/// The games-services sign-in; no achievement is unlocked when it failed.
/// </summary>
public class AndroidGameCenterManager : MonoBehaviour {

	public static AndroidGameCenterManager instance;
	public bool failedLogin = false;

	void Awake () {
		instance = this;
	}
}
