using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Replays a recorded run. Each line of ghostData holds a time in seconds and the y and z the run
/// had then; the object moves along them as time passes, keeping its x.
/// </summary>
public class Ghost : MonoBehaviour {

	public TextAsset ghostData;

	private List<Vector3> points = new List<Vector3> ();
	private float time;

	void Start () {
		if (ghostData == null) {
			return;
		}
		foreach (string line in ghostData.text.Split ('\n')) {
			string[] v = line.Split ((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
			if (v.Length == 3) {
				points.Add (new Vector3 (float.Parse (v[0], CultureInfo.InvariantCulture), float.Parse (v[1], CultureInfo.InvariantCulture), float.Parse (v[2], CultureInfo.InvariantCulture)));
			}
		}
	}

	void Update () {
		if (points.Count == 0) {
			return;
		}
		time += Time.deltaTime;
		Vector3 a = points[0];
		Vector3 b = points[0];
		foreach (Vector3 p in points) {
			a = b;
			b = p;
			if (p.x >= time) {
				break;
			}
		}
		float k = b.x > a.x ? Mathf.Clamp ((time - a.x) / (b.x - a.x), 0f, 1f) : 1f;
		transform.position = new Vector3 (transform.position.x, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
	}
}
