using UnityEngine;

/// <summary>
/// On a wheel: whether it touches the ground, from the contacts the physics reports.
/// </summary>
public class GroundDetect : MonoBehaviour {

	public bool onGround = false;

	void OnCollisionEnter () {
		onGround = true;
	}

	void OnCollisionExit () {
		onGround = false;
	}
}
