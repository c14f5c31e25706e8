// A stand-in for the Unity engine (no engine here): the engine's own part that no script calls (the scene, the frame
// loop, the physics step and its messages, the device), and the static time, screen, level, input and log services.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { None, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

	public struct Touch {
		public Vector2 position;
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale = 1;
		/// <summary>Game time since the scene was set up: the sum of the frames' deltaTime.</summary>
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Application {
		internal static string pendingLevel;

		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect after the frame ends: the scene is emptied and loadedLevelName becomes the name.</summary>
		public static void LoadLevel(string name) { pendingLevel = name; }
	}

	public static class Input {
		public static int touchCount { get { return Engine.Touches.Count; } }

		/// <summary>An index with no touch throws, as a list does.</summary>
		public static Touch GetTouch(int index) { return new Touch { position = Engine.Touches[index] }; }

		public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>The engine's own part: what a host program or a test uses to set the scripts going.</summary>
	public static class Engine {
		/// <summary>Every game object made and not destroyed; prefabs are taken out.</summary>
		public static readonly List<GameObject> Scene = new List<GameObject>();
		/// <summary>What the last OnGUI pass drew, in order.</summary>
		public static readonly List<GUIDrawn> Drawn = new List<GUIDrawn>();
		/// <summary>The device: the touches held (screen pixels from the bottom left) and the keys held.</summary>
		public static readonly List<Vector2> Touches = new List<Vector2>();
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		/// <summary>Each level load that took effect, in order.</summary>
		public static readonly List<string> Loads = new List<string>();

		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Empties the scene and the device, and opens the named level with time running.</summary>
		public static void Reset(string levelName) {
			Scene.Clear();
			Drawn.Clear();
			Touches.Clear();
			Keys.Clear();
			Loads.Clear();
			touching.Clear();
			Application.pendingLevel = null;
			Application.loadedLevelName = levelName;
			Time.timeScale = 1;
			Time.time = 0;
			GUI.color = Color.white;
		}

		/// <summary>Takes a game object and its children out of the scene, to be copied with Object.Instantiate.</summary>
		public static T Prefab<T>(T original) where T : Component {
			foreach (Transform part in original.GetComponentsInChildren<Transform>(true)) {
				Scene.Remove(part.gameObject);
			}
			return original;
		}

		/// <summary>One frame: Start, then unless time is stopped FixedUpdate and the physics step, then Update and one OnGUI pass.</summary>
		public static void Frame() {
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			foreach (MonoBehaviour script in Scripts()) {
				if (Runs(script) && !script.started) {
					script.started = true;
					Call(script, "Start", null);
				}
			}
			if (Time.timeScale != 0) {
				Each("FixedUpdate");
				PhysicsStep();
			}
			Each("Update");
			Drawn.Clear();
			GUI.inPass = true;
			Each("OnGUI");
			GUI.inPass = false;
			Time.time += Time.deltaTime;
			if (Application.pendingLevel != null) {
				string level = Application.pendingLevel;
				Reset(level);
				Loads.Add(level);
			}
		}

		public static void Frames(int count) {
			for (int i = 0; i < count; i++) {
				Frame();
			}
		}

		static List<MonoBehaviour> Scripts() {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in Scene.ToArray()) {
				foreach (Component part in go.components) {
					if (part is MonoBehaviour) {
						found.Add((MonoBehaviour)part);
					}
				}
			}
			return found;
		}

		static bool Runs(MonoBehaviour script) {
			return script.enabled && script.gameObject.activeInHierarchy && script.gameObject.components.Contains(script);
		}

		static void Each(string method) {
			foreach (MonoBehaviour script in Scripts()) {
				if (Runs(script) && script.started) {
					Call(script, method, null);
				}
			}
		}

		/// <summary>Calls a script's method by name, private or not; an exception is printed and the frame goes on.</summary>
		static void Call(MonoBehaviour script, string name, object argument) {
			(Type, string) key = (script.GetType(), name);
			if (!methods.ContainsKey(key)) {
				methods[key] = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			MethodInfo method = methods[key];
			if (method == null) {
				return;
			}
			try {
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + key.Item1.Name + "." + name);
			}
		}

		internal static List<Collider2D> Colliders() {
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject go in Scene) {
				foreach (Component part in go.components) {
					if (part is Collider2D && ((Collider2D)part).Live) {
						found.Add((Collider2D)part);
					}
				}
			}
			return found;
		}

		static Transform Root(Transform part) {
			return part.parent == null ? part : Root(part.parent);
		}

		/// <summary>
		/// Bodies move by their velocity; then each pair of live colliders under different roots that starts to overlap gets
		/// OnTriggerEnter2D (either is a trigger) or OnCollisionEnter2D, and a pair that stops gets OnTriggerExit2D.
		/// </summary>
		static void PhysicsStep() {
			foreach (GameObject go in Scene.ToArray()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null && go.activeInHierarchy) {
					go.transform.position = go.transform.position + (Vector3)(body.velocity * Time.fixedDeltaTime);
				}
			}
			List<Collider2D> colliders = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i].id < colliders[j].id ? colliders[i] : colliders[j];
					Collider2D b = a == colliders[i] ? colliders[j] : colliders[i];
					if (Root(a.transform) == Root(b.transform) || !a.Live || !b.Live || !a.Overlaps(b)) {
						continue;
					}
					now.Add((a, b));
					if (touching.Contains((a, b))) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						Send(a, "OnTriggerEnter2D", b);
						Send(b, "OnTriggerEnter2D", a);
					}
					else {
						Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			}
			foreach ((Collider2D, Collider2D) pair in touching) {
				if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live && (pair.Item1.isTrigger || pair.Item2.isTrigger)) {
					Send(pair.Item1, "OnTriggerExit2D", pair.Item2);
					Send(pair.Item2, "OnTriggerExit2D", pair.Item1);
				}
			}
			touching = now;
		}

		/// <summary>The message goes to every script on the collider's own object, enabled or not.</summary>
		static void Send(Collider2D receiver, string message, object argument) {
			if (!receiver.Live) {
				return;
			}
			foreach (Component part in receiver.gameObject.components.ToArray()) {
				if (part is MonoBehaviour) {
					Call((MonoBehaviour)part, message, argument);
				}
			}
		}
	}
}
