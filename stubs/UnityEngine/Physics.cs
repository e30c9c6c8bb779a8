// Stand-in for the game engine's physics parts: Rigidbody, Collider, CapsuleCollider,
// PhysicMaterial, RaycastHit, Physics, ForceMode, RigidbodyConstraints and LayerMask. There is
// no solver: pushes change the velocities, bodies move with their velocity (Engine.Frame), and
// the host reports the contacts.
using System;

namespace UnityEngine {

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float maxAngularVelocity = 7f;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;
		public float drag;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } }

		// Unit mass and inertia: an impulse adds itself, a force adds itself times the step.
		public void AddTorque (Vector3 torque, ForceMode mode = ForceMode.Force) {
			angularVelocity = angularVelocity + (mode == ForceMode.Impulse ? torque : torque * Time.deltaTime);
			float max = maxAngularVelocity * maxAngularVelocity;
			if (angularVelocity.sqrMagnitude > max) angularVelocity = angularVelocity * (float)Math.Sqrt (max / angularVelocity.sqrMagnitude);
		}

		public void AddForceAtPosition (Vector3 force, Vector3 position) {
			velocity = velocity + force * Time.deltaTime;
			AddTorque (Vector3.Cross (position - (transform.position + centerOfMass), force));
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
		[NonSerialized] PhysicMaterial physicMaterial;

		public PhysicMaterial material { get { return physicMaterial ?? (physicMaterial = new PhysicMaterial ()); } }
	}

	public class CapsuleCollider : Collider { }

	public class PhysicMaterial {
		public float staticFriction = 0.6f;
	}

	public struct RaycastHit { }

	public static class Physics {
		// With no solver there is no contact to leave out.
		public static void IgnoreCollision (Collider a, Collider b) { }
		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true) { }
	}

	public enum ForceMode { Force, Impulse }

	[Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14
	}

	public static class LayerMask {
		static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Rider", "Vehicle", "GUI", "Wheel", "RiderCollider" };

		public static int NameToLayer (string name) { return Array.IndexOf (layers, name); }
	}
}
