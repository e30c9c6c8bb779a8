using UnityEngine;

/// <summary>
/// Keeps a blob shadow with its target.
/// </summary>
public class BlobShadowFollow : MonoBehaviour {

	public Transform target;

	void LateUpdate () {
		if (target != null) {
			transform.position = target.position;
		}
	}
}
