// Stand-in for the game engine's runtime services: Time, Input, Application, Debug,
// PlayerPrefs (in memory), KeyCode, NetworkReachability, HideInInspector, WaitForSeconds and
// AndroidJavaClass (which calls a class of the same full name in stubs/).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static List<KeyCode> keysDown = new List<KeyCode> ();
		// host: the device's tilt
		public static Vector3 acceleration;

		public static float GetAxis (string axisName) {
			axes.TryGetValue (axisName, out float value);
			return value;
		}

		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }

		// host: an axis held at that value
		public static void SetAxis (string axisName, float value) { axes[axisName] = value; }

		// host: a key going down in the next frame
		public static void PressKey (KeyCode key) { keysDown.Add (key); }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		// host: set by the host; nothing is fetched
		public static NetworkReachability internetReachability;
		// host: the address OpenURL was last given
		public static string openedURL;

		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get { return Engine.levels.IndexOf (loadedLevelName); } }

		// At the end of the frame.
		public static void LoadLevel (int index) { Engine.pending = Engine.levels[index]; }
		public static void LoadLevel (string name) { Engine.pending = name; }
		public static void OpenURL (string url) { openedURL = url; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static void SetInt (string key, int value) { ints[key] = value; }

		public static int GetInt (string key) {
			ints.TryGetValue (key, out int value);
			return value;
		}
	}

	public class HideInInspector : Attribute { }

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AndroidJavaClass : IDisposable {
		Type type;

		public AndroidJavaClass (string className) { type = Type.GetType (className); }

		public T CallStatic<T> (string methodName) { return (T)type.GetMethod (methodName).Invoke (null, null); }

		// No native reference is held here.
		public void Dispose () { }
	}
}
