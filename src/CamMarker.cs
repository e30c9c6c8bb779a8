using UnityEngine;

/// <summary>
/// Marks the race camera, which carries its CameraFollow.
/// </summary>
public class CamMarker : MonoBehaviour {

	public static CamMarker instance;

	void Awake () {
		instance = this;
	}

	public CameraFollow GetCameraFollow () {
		return GetComponent<CameraFollow> ();
	}
}
