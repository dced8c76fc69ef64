// Stand-in for the Unity engine: objects, components and transforms, written from what the game's
// scripts call. Instantiate copies a whole hierarchy and points every reference inside it at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int lastId;
		int id = ++lastId;
		internal bool destroyed;
		public string name;

		public int GetInstanceID () {
			return id;
		}

		public static implicit operator bool (Object o) {
			return !(o is null) && !o.destroyed;
		}

		public static T Instantiate<T> (T original) where T : Object {
			var map = new Dictionary<Object, Object> ();
			GameObject root = GameObjectOf (original);
			foreach (GameObject go in Hierarchy (root)) {
				map[go] = go.Copy ();
				foreach (Component c in go.components) {
					map[c] = c.Copy ();
				}
			}
			foreach (Object copy in map.Values) {
				for (Type type = copy.GetType (); type != typeof (Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						field.SetValue (copy, Remap (field.GetValue (copy), map));
					}
				}
			}
			GameObject rootCopy = (GameObject)map[root];
			rootCopy.name = root.name + "(Clone)";
			rootCopy.keepOnLoad = false;
			rootCopy.transform.SetParent (null);
			Engine.objects.AddRange (Hierarchy (rootCopy));
			return (T)map[original];
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			T copy = Instantiate (original);
			GameObjectOf (copy).transform.position = position;
			GameObjectOf (copy).transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) {
			Engine.destroying.Add (obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObjectOf (target).keepOnLoad = true;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.objects.SelectMany (go => go.components).OfType<T> ().FirstOrDefault ();
		}

		internal Object Copy () {
			Object copy = (Object)MemberwiseClone ();
			copy.id = ++lastId;
			if (copy is MonoBehaviour behaviour) {
				behaviour.started = false;
			}
			return copy;
		}

		internal static GameObject GameObjectOf (Object obj) {
			return obj as GameObject ?? ((Component)obj).gameObject;
		}

		internal static IEnumerable<GameObject> Hierarchy (GameObject root) {
			return new[] { root }.Concat (root.transform.children.SelectMany (child => Hierarchy (child.gameObject)));
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			if (value is Object obj) {
				return map.TryGetValue (obj, out Object copy) ? copy : obj;
			}
			if (value is IList list) {
				IList copy = value is Array array ? (IList)array.Clone () : (IList)Activator.CreateInstance (value.GetType ());
				for (int i = 0; i < list.Count; i++) {
					if (copy.Count > i) {
						copy[i] = Remap (list[i], map);
					} else {
						copy.Add (Remap (list[i], map));
					}
				}
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool keepOnLoad;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public static GameObject Find (string name) {
			// Unity's GameObject.Find skips inactive objects. This stub has no active state, so it
			// returns the first scene object with that name in list order.
			return Engine.objects.FirstOrDefault (go => go.name == name);
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each component that has it.
		/// </summary>
		public void SendMessage (string methodName) {
			Send (methodName);
		}

		public void SendMessage (string methodName, object value) {
			Send (methodName, value);
		}

		/// <summary>
		/// A message that no component can take is skipped silently here; by default, Unity logs an
		/// error when a SendMessage finds no receiver.
		/// </summary>
		void Send (string methodName, params object[] args) {
			foreach (Component component in components.ToList ()) {
				Engine.Send (component, methodName, args);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return Hierarchy (gameObject).Select (go => go.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	/// <summary>
	/// A child keeps its offset from its parent: it moves with the parent, without rotation or scale.
	/// </summary>
	public class Transform : Component {
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		Vector3 offset;

		public Vector3 position {
			get { return parentTransform is null ? offset : parentTransform.position + offset; }
			set { offset = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
		}

		public void SetParent (Transform newParent) {
			Vector3 worldPosition = position;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			position = worldPosition;
		}
	}
}
