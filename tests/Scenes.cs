using UnityEngine;
using Xunit;

// The scene is shared by every test, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds objects the way a scene holds them, and presses the device's touches.</summary>
static class Scenes {
	public const string Menu = "MansionRaid_MainMenu";
	public const string Floor1 = "MansionRaid_Level01_Welcome";
	public const string Floor2 = "MansionRaid_Level02_LivingQuarters";

	public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	public static BoxCollider2D Box(GameObject go, float width = 1, float height = 1, bool trigger = false) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>The main camera at the origin: 1920 by 1080 pixels, 108 pixels a world unit.</summary>
	public static void Camera() {
		GameObject camera = Make("Main Camera", 0, 0, null, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		Screen.width = 1920;
		Screen.height = 1080;
	}

	/// <summary>Holds touch 0 on the screen point over a world position.</summary>
	public static void Touch(Vector3 world) {
		Engine.Touches.Clear();
		Engine.Touches.Add(UnityEngine.Camera.main.WorldToScreenPoint(world));
	}

	/// <summary>Holds touch 0 on a GUI point (y from the top).</summary>
	public static void TouchGui(float x, float y) {
		Engine.Touches.Clear();
		Engine.Touches.Add(new Vector2(x + 1, Screen.height - y - 1));
	}

	public static void Seconds(float seconds) {
		Engine.Frames((int)System.Math.Round(seconds / 0.02f));
	}

	public static AudioClip Clip(string name, float length = 0.3f) {
		return new AudioClip { name = name, length = length };
	}

	public static Sprite Art(string name) {
		return new Sprite { name = name };
	}
}
