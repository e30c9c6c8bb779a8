using UnityEngine;

/// <summary>
/// The driver's ragdoll and the vehicle's parts, held while riding and let loose on a crash.
/// </summary>
public class RagdollReference : MonoBehaviour {

	public Transform ragdoll;
	public Rigidbody[] vehicleParts;
	public Rigidbody body;

	public void ActivateRagdoll () {
		foreach (Rigidbody rb in ragdoll.GetComponentsInChildren<Rigidbody> ()) {
			rb.isKinematic = false;
			rb.collider.enabled = true;
		}
	}

	public void ActivateVehicleRigidbody () {
		foreach (Rigidbody rb in vehicleParts) {
			rb.isKinematic = false;
		}
	}

	/// <summary>
	/// The body is no longer held to the play plane.
	/// </summary>
	public void ActivateRigidbody () {
		body.isKinematic = false;
		body.constraints = RigidbodyConstraints.None;
	}
}
