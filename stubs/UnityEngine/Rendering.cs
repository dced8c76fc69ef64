// Stand-in for the Unity engine's rendering and UI: each keeps the state the game's scripts set, and
// the example's show command prints it. Nothing is drawn.
namespace UnityEngine {
	public class SpriteRenderer : Component {
		public bool enabled = true;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class TrailRenderer : Component {
		public Gradient colorGradient;
	}

	public class Camera : Behaviour {
		public Color backgroundColor;
	}

	public class Gradient {
		public GradientColorKey[] colorKeys;
		public GradientAlphaKey[] alphaKeys;

		public void SetKeys (GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) {
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}
	}

	public struct GradientColorKey {
		public Color color;
		public float time;

		public GradientColorKey (Color color, float time) {
			this.color = color;
			this.time = time;
		}
	}

	public struct GradientAlphaKey {
		public float alpha;
		public float time;

		public GradientAlphaKey (float alpha, float time) {
			this.alpha = alpha;
			this.time = time;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Text : Behaviour {
		/// <summary>
		/// This starts null here, while Unity's Text starts with an empty string.
		/// </summary>
		public string text;
		public Color color = Color.white;
	}
}
