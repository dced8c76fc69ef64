// Stand-in for the Unity engine: time, input, logging, the application, resources, scenes and the
// blank art assets. The host (Engine) sets the keys and loads the scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime {
			get { return 1f / 60; }
		}
	}

	public static class Input {
		internal static Dictionary<string, float> values = new Dictionary<string, float> ();
		static HashSet<string> held = new HashSet<string> ();
		static HashSet<string> wentDown = new HashSet<string> ();

		public static float GetAxisRaw (string axisName) {
			return values.TryGetValue (axisName, out float value) ? value : 0;
		}

		public static bool GetButton (string buttonName) {
			return GetAxisRaw (buttonName) != 0;
		}

		/// <summary>
		/// True only in the frame the button went down.
		/// </summary>
		public static bool GetButtonDown (string buttonName) {
			return wentDown.Contains (buttonName);
		}

		internal static void NextFrame () {
			HashSet<string> down = values.Where (v => v.Value != 0).Select (v => v.Key).ToHashSet ();
			wentDown = down.Except (held).ToHashSet ();
			held = down;
		}
	}

	public enum KeyCode {
		None
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		public static int targetFrameRate;

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Resources {
		public static Object Load (string path) {
			return Engine.resources[path];
		}
	}

	public class Material : Object {
	}

	public class Flare : Object {
	}

	public class Sprite : Object {
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// The scene loads at the end of the frame.
		/// </summary>
		public static void LoadScene (int sceneBuildIndex) {
			Engine.sceneToLoad = sceneBuildIndex;
		}
	}
}

namespace UnityEngine.U2D {
}
