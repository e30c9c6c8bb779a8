using UnityEngine;

/// <summary>
/// Places a GUI group at its position relative to the screen.
/// </summary>
public class GuiScreenReposition : MonoBehaviour {

	public Vector3 screenRelativePosition;

	void Start () {
		Reposition ();
	}

	public void Reposition () {
		transform.localPosition = screenRelativePosition;
	}
}
