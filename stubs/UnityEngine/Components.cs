// A stand-in for the Unity engine (no engine here): assets as blank objects, and the components the scripts use.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture : Object {
		public int width;
		public int height;
	}

	/// <summary>A blank texture: only its size.</summary>
	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object { }

	public class Font : Object { }

	/// <summary>A blank clip: only its length in seconds.</summary>
	public class AudioClip : Object {
		public float length;
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	/// <summary>Keeps the bools the scripts set, by name.</summary>
	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
	}

	public class Light : Behaviour {
		public Color color = Color.white;
	}

	/// <summary>No sound device: a clip counts as playing from Play until Stop or until its length of game time has passed.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		/// <summary>Every clip started here, by Play or PlayOneShot, in order, for a host to read.</summary>
		public readonly List<AudioClip> playedClips = new List<AudioClip>();
		float startTime;
		bool started;

		public bool isPlaying { get { return started && clip != null && Time.time - startTime < clip.length; } }

		public void Play() {
			started = true;
			startTime = Time.time;
			playedClips.Add(clip);
		}

		public void Stop() { started = false; }

		public void PlayOneShot(AudioClip oneShot) { playedClips.Add(oneShot); }
	}

	/// <summary>An orthographic camera: its position is the screen's centre, orthographicSize world units half the screen's height.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					if (go.GetComponent<Camera>() != null) {
						return go.GetComponent<Camera>();
					}
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (point.x - Screen.width / 2f) * UnitsPerPixel, centre.y + (point.y - Screen.height / 2f) * UnitsPerPixel, centre.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point) {
			Vector3 centre = transform.position;
			return new Vector3((point.x - centre.x) / UnitsPerPixel + Screen.width / 2f, (point.y - centre.y) / UnitsPerPixel + Screen.height / 2f, point.z - centre.z);
		}
	}
}
