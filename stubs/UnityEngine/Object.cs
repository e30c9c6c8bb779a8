// Stand-in for the game engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Nothing is drawn; Engine.cs runs the frames and sends the messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		[NonSerialized] string objectName;
		[NonSerialized] internal bool destroyed;

		public string name {
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { objectName = value; }
		}

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return base.Equals (other); }
		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>
		/// A component fails the cast here. Unity also copies a component's object and returns the
		/// component.
		/// </summary>
		public static Object Instantiate (Object original) { return Engine.Clone ((GameObject)original); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Clone ((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Done at the end of the frame.
		public static void Destroy (Object o) { Engine.doomed.Add (o); }

		/// <summary>
		/// A component fails the cast here. Unity keeps a component's object as well.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) { ((GameObject)o).transform.root.gameObject.kept = true; }

		public static Object FindObjectOfType (Type type) {
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType (c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool activeSelf = true, kept;
		public int layer;
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name) {
			this.name = name;
			Engine.objects.Add (this);
			AddComponent<Transform> ();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		public void SetActive (bool value) {
			activeSelf = value;
			Engine.Awaken (this);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		internal Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type, true);
			c.owner = this;
			components.Add (c);
			Engine.Awaken (this);
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T t) return t;
			return default (T);
		}

		// This object's and its active children's.
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T> ();
			Collect (found);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found) {
			foreach (Component c in components)
				if (c is T t) found.Add (t);
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf) child.gameObject.Collect (found);
		}

		// Calls the method of that name on each component that has one, private ones too.
		public void SendMessage (string method, object value = null) {
			foreach (Component c in components.ToArray ()) Engine.Call (c, method, value);
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;

		// On scaled time.
		public void Invoke (string method, float time) {
			Engine.timers.Add (new Engine.Timer { target = this, method = method, time = time });
		}

		public void CancelInvoke (string method) {
			Engine.timers.RemoveAll (t => t.target == this && t.method == method);
		}

		// Yields null, a number or WaitForSeconds.
		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (new Engine.Timer { target = this, routine = routine });
		}
	}

	// Positions add up along the parents and so do the angles; a parent's rotation and scale
	// do not move its children, and up is always the world's up.
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Vector3 angles;
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Vector3 up { get { return Vector3.up; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, e = eulerAngles;
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
				position = p;
				eulerAngles = e;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 localEulerAngles {
			get { return Quaternion.Euler (angles).eulerAngles; }
			set { angles = value; }
		}

		public Vector3 eulerAngles {
			get { return parentTransform == null ? localEulerAngles : Quaternion.Euler (parentTransform.eulerAngles + angles).eulerAngles; }
			set { angles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler (eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform FindChild (string name) {
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		public Transform GetChild (int index) { return children[index]; }

		/// <summary>
		/// Adds straight to localPosition and ignores this object's rotation. Unity by default
		/// moves along the object's own axes.
		/// </summary>
		public void Translate (float x, float y, float z) { localPosition = localPosition + new Vector3 (x, y, z); }
	}
}
