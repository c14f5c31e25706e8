// A stand-in for the Unity engine (no engine here): the base objects, game objects and their components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Unlike Unity, == is not overridden here, so a destroyed object still compares unequal to
	/// null.
	/// </summary>
	public class Object {
		static int nextId;
		internal readonly int id = ++nextId;
		string myName;

		public virtual string name { get { return myName; } set { myName = value; } }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Clones a game object with its children and components; references inside the copy point at the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			List<KeyValuePair<Object, Object>> pairs = new List<KeyValuePair<Object, Object>>(map);
			foreach (KeyValuePair<Object, Object> pair in pairs) {
				if (pair.Key is GameObject) {
					AddComponents((GameObject)pair.Key, (GameObject)pair.Value, map);
				}
			}
			foreach (KeyValuePair<Object, Object> pair in pairs) {
				if (pair.Key is GameObject) {
					CopyFields((GameObject)pair.Key, map);
				}
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void AddComponents(GameObject source, GameObject copy, Dictionary<Object, Object> map) {
			foreach (Component part in source.components) {
				if (!(part is Transform)) {
					Component made = (Component)Activator.CreateInstance(part.GetType(), true);
					map[part] = made;
					copy.Attach(made);
				}
			}
		}

		static void CopyFields(GameObject source, Dictionary<Object, Object> map) {
			foreach (Component part in source.components) {
				if (part is Transform) {
					continue;
				}
				for (Type type = part.GetType(); type != typeof(Component); type = type.BaseType) {
					// Every field is copied, private ones too, unlike Unity, which copies only
					// serialized fields and leaves the rest at their defaults.
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue(part);
						Object known = value as Object;
						if (known != null && map.ContainsKey(known)) {
							value = map[known];
						}
						field.SetValue(map[part], value);
					}
				}
				MonoBehaviour script = map[part] as MonoBehaviour;
				if (script != null) {
					script.started = false;
				}
			}
		}

		/// <summary>The object leaves the scene at once: Find, the frame loop and physics no longer see it.</summary>
		public static void Destroy(Object obj) {
			// Unity puts off destruction to the end of the frame; here the object is already gone
			// for the rest of the current frame.
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform part in go.GetComponentsInChildren<Transform>(true)) {
					part.gameObject.destroyed = true;
					Engine.Scene.Remove(part.gameObject);
				}
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove(go.transform);
				}
			}
			else if (obj is Component && !(obj is Transform)) {
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Scene.Add(this);
		}

		public bool activeInHierarchy { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActive(bool value) { activeSelf = value; }

		internal void Attach(Component part) {
			part.gameObject = this;
			components.Add(part);
		}

		public T AddComponent<T>() where T : Component, new() {
			// No Awake or OnEnable runs here, unlike Unity; a script's first call is Start, in the
			// next Engine.Frame.
			T part = new T();
			Attach(part);
			return part;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component part in components) {
				if (part is T) {
					return (T)part;
				}
			}
			return null;
		}

		public Component GetComponent(string type) {
			return components.Find(part => part.GetType().Name == type);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component {
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) where T : Component {
			if (!includeInactive && !go.activeInHierarchy) {
				return;
			}
			foreach (Component part in go.components) {
				if (part is T) {
					found.Add((T)part);
				}
			}
			foreach (Transform child in go.transform.children) {
				Collect(child.gameObject, includeInactive, found);
			}
		}

		public static GameObject Find(string name) {
			return Engine.Scene.Find(go => go.activeInHierarchy && go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			// A tag that no object has gives null here; Unity throws when the tag is not defined
			// in the project.
			return Engine.Scene.Find(go => go.activeInHierarchy && go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Scene.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) { Debug.Log(message); }
	}
}
