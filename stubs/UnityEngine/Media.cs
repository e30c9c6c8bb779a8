// Stand-in for the game engine's renderers, animation, sound and particle parts, TextAsset and
// Texture2D. Nothing is drawn or heard: each remembers what it was told, for the host to see.
using System;

namespace UnityEngine {

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Behaviour {
		[NonSerialized] Material instance;

		public Material material { get { return instance ?? (instance = new Material ()); } }
	}

	public class MeshRenderer : Renderer { }

	public class Animation : Behaviour {
		string clip;

		public void Play (string animation) { clip = animation; }
		public void CrossFade (string animation) { clip = animation; }
		public bool IsPlaying (string animation) { return clip == animation; }
	}

	public class Animator : Behaviour {
		public float speed = 1f;
		// host: the state last played, -1 for none
		public int playedState = -1;

		public void Play (int stateNameHash) { playedState = stateNameHash; }
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public float pitch = 1f;
		public float maxDistance = 500f;
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play () { playing = true; }
		public void Stop () { playing = false; }
	}

	public class ParticleSystem : Component {
		public float emissionRate;
		public float startSize;
		bool playing;
		int count;

		public bool isPlaying { get { return playing; } }
		public int particleCount { get { return count; } }
		public void Play () { playing = true; }
		public void Stop () { playing = false; }
		public void Emit (int n) { count += n; }
	}

	public class TextAsset : Object {
		public readonly string text;

		public TextAsset (string text) { this.text = text; }
	}

	// A blank placeholder for an image.
	public class Texture2D : Object { }
}
