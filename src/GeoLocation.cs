using UnityEngine;

/// <summary>
/// Shows the other player's country flag. Each flag object is named by its country id.
/// </summary>
public class GeoLocation : MonoBehaviour {

	public static GeoLocation instance;
	public GameObject[] flags;

	void Awake () {
		instance = this;
	}

	public void SetEnemyFlag (string countryId) {
		foreach (GameObject flag in flags) {
			flag.SetActive (flag.name == countryId);
		}
	}
}
