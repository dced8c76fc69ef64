// Stand-in for the Unity engine: the host's side of it, which the example plays. It holds the
// scenes of the build list, the prefabs and resources, runs the frame loop and reports contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static int sceneIndex;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroying = new List<Object> ();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		internal static int sceneToLoad = -1;
		static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();

		/// <summary>
		/// The objects in the scene, children included; prefabs are not among them.
		/// </summary>
		public static IReadOnlyList<GameObject> Objects {
			get { return objects; }
		}

		public static void Reset () {
			objects.Clear ();
			destroying.Clear ();
			resources.Clear ();
			scenes.Clear ();
			Input.values.Clear ();
			Input.NextFrame ();
			sceneToLoad = -1;
			quit = false;
		}

		/// <summary>
		/// Registers the code that builds the scene of that build index.
		/// </summary>
		public static void AddScene (int index, Action build) {
			scenes[index] = build;
		}

		public static void AddResource (string path, Object asset) {
			resources[path] = asset;
		}

		/// <summary>
		/// Takes an object and its children out of the scene: they get no frames and are not found.
		/// </summary>
		public static void MakePrefab (GameObject root) {
			objects.RemoveAll (Object.Hierarchy (root).Contains);
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad and builds the scene of that index.
		/// </summary>
		public static void LoadScene (int index) {
			objects.Where (go => !RootOf (go).keepOnLoad).ToList ().ForEach (DestroyNow);
			sceneIndex = index;
			scenes[index] ();
		}

		public static void SetKey (string name, float value) {
			Input.values[name] = value;
		}

		/// <summary>
		/// One frame: Awake and Start for what is new, FixedUpdate, the physics step, Update, then
		/// what Destroy and SceneManager.LoadScene asked for.
		/// </summary>
		public static void Frame () {
			Input.NextFrame ();
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours ().Where (b => !b.started).ToList ()).Count > 0) {
				fresh.ForEach (b => Send (b, "Awake"));
				fresh.ForEach (b => {
					b.started = true;
					Send (b, "Start");
				});
			}
			Behaviours ().ForEach (b => Send (b, "FixedUpdate"));
			foreach (Rigidbody2D body in objects.Select (go => go.GetComponent<Rigidbody2D> ()).Where (body => body != null)) {
				body.transform.position += (Vector3)body.velocity * Time.deltaTime;
			}
			Behaviours ().Where (b => b.started).ToList ().ForEach (b => Send (b, "Update"));
			destroying.ForEach (DestroyNow);
			destroying.Clear ();
			if (sceneToLoad >= 0) {
				int index = sceneToLoad;
				sceneToLoad = -1;
				LoadScene (index);
			}
		}

		/// <summary>
		/// The physics reports that a and b touch: each gets OnCollisionEnter2D with the other.
		/// </summary>
		public static void Contact (GameObject a, GameObject b) {
			a.SendMessage ("OnCollisionEnter2D", new Collision2D (b));
			b.SendMessage ("OnCollisionEnter2D", new Collision2D (a));
		}

		internal static void Send (Component component, string methodName, params object[] args) {
			MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && method.GetParameters ().Length == args.Length) {
				method.Invoke (component, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (go => go.components).OfType<MonoBehaviour> ().ToList ();
		}

		static GameObject RootOf (GameObject go) {
			return go.transform.parent is null ? go : RootOf (go.transform.parent.gameObject);
		}

		static void DestroyNow (Object obj) {
			if (obj is Component component) {
				component.destroyed = true;
				component.gameObject.components.Remove (component);
				return;
			}
			GameObject root = (GameObject)obj;
			root.transform.parent?.children.Remove (root.transform);
			foreach (GameObject go in Object.Hierarchy (root)) {
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
				objects.Remove (go);
			}
		}
	}
}
