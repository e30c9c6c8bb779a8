using UnityEngine;

/// <summary>
/// Keeps the camera at offset from its target; with no target it stays where it is.
/// </summary>
public class CameraFollow : MonoBehaviour {

	public Transform target;
	public Vector3 offset = new Vector3 (-10f, 2f, 0f);

	void LateUpdate () {
		if (target != null) {
			transform.position = target.position + offset;
		}
	}
}
