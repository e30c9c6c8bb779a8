// Stand-in for the game engine's math types: Vector3, Quaternion (it holds Euler angles only),
// Color, Mathf and Random.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		internal static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		Vector3 angles;

		/// <summary>
		/// A default here holds zero angles and so is the identity. In Unity a default Quaternion
		/// is all zeros, which is not the identity.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion Euler (Vector3 angles) {
			Quaternion q = new Quaternion ();
			q.angles = angles;
			return q;
		}

		// Each angle in [0, 360).
		public Vector3 eulerAngles { get { return new Vector3 (Wrap (angles.x), Wrap (angles.y), Wrap (angles.z)); } }

		static float Wrap (float angle) {
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b) : this (r, g, b, 1f) { }

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1f, 1f, 1f, 1f); } }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Max (float a, float b) { return a > b ? a : b; }
		public static float Exp (float power) { return (float)Math.Exp (power); }
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		// max is excluded.
		public static int Range (int min, int max) { return random.Next (min, max); }
	}
}
