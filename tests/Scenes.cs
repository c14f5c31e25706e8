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

	/// <summary>Runs frames and tells what they printed, such as a script's exception.</summary>
	public static string Printed(int frames) {
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter printed = new System.IO.StringWriter();
		System.Console.SetOut(printed);
		try {
			Engine.Frames(frames);
		}
		finally {
			System.Console.SetOut(console);
		}
		return printed.ToString();
	}

	public static void Seconds(float seconds) {
		Engine.Frames((int)System.Math.Round(seconds / 0.02f));
	}

	/// <summary>Runs frames until the condition holds, for at most the given seconds of frames; tells whether it held.</summary>
	public static bool Until(System.Func<bool> done, float seconds) {
		for (int frame = 0; frame < seconds / 0.02f && !done(); frame++) {
			Engine.Frame();
		}
		return done();
	}

	public static AudioClip Clip(string name, float length = 0.3f) {
		return new AudioClip { name = name, length = length };
	}

	public static Sprite Art(string name) {
		return new Sprite { name = name };
	}
}

/// <summary>The player as a floor holds it, with the children and objects its scripts find by name.</summary>
class Player {
	public GameObject go;
	public PlayerAttributesScript attributes;
	public BasicMovementScript movement;
	public GameObject lamp;
	public GameObject interact;

	public Player(string level = Scenes.Floor1, float x = 0, float y = 0) {
		Engine.Reset(level);
		Scenes.Camera();
		go = Scenes.Make("Player", x, y, null, "Player");
		Scenes.Box(go);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<AudioSource>();
		attributes = go.AddComponent<PlayerAttributesScript>();
		attributes.gemPickupSound = Scenes.Clip("gemPickup");
		attributes.keyPickupSound = Scenes.Clip("keyPickup");
		movement = go.AddComponent<BasicMovementScript>();
		movement.moveSpeedX = 0.1f;
		movement.moveSpeedY = 0.1f;
		Scenes.Make("PlayerSprite", x, y, go.transform).AddComponent<Animator>();
		lamp = Scenes.Make("Lamp", x, y, go.transform, "LightRadius");
		Scenes.Box(lamp, 3, 3, true);
		lamp.AddComponent<Light>();
		lamp.AddComponent<LightFlickerScript>();
		Scenes.Box(Scenes.Make("ChaseRadius", x, y, go.transform, "ChaseRadius"), 8, 8, true);
		interact = Scenes.Make("InteractCollider", x, y, go.transform);
		Scenes.Box(interact, 1.5f, 1.5f, true);
		interact.AddComponent<InteractScript>().player = go;
		Scenes.Make("DPad", 0, -20).AddComponent<Animator>();
		Scenes.Make("ViewerSprite", 20, 0).AddComponent<Animator>();
		Scenes.Make("GemTransfer", 20, 2).AddComponent<Animator>();
	}
}

/// <summary>A floor: the player, gems lying away from the player's way, the level flow with its two ghosts, and the pause menu.</summary>
class Floor : Player {
	public LevelTransitionScript flow;
	public PauseMenuScript pause;
	public GameObject ghost1;
	public GameObject ghost2;
	public AudioSource music;
	public Texture2D star = new Texture2D(128, 128);
	public Texture2D button = new Texture2D(256, 128);

	public Floor(string level, int gems) : base(level, -4, 0) {
		for (int i = 0; i < gems; i++) {
			Scenes.Make("Gem", i, 30, null, "Gem");
		}
		ghost1 = Scenes.Make("Ghost1", 0, -30);
		ghost2 = Scenes.Make("Ghost2", 2, -30);
		GameObject transition = Scenes.Make("MansionRaidLevelTransition");
		transition.AddComponent<AudioSource>();
		flow = transition.AddComponent<LevelTransitionScript>();
		flow.player = go;
		flow.Ghost1 = ghost1;
		flow.Ghost2 = ghost2;
		flow.starTex = star;
		flow.blankStarTex = new Texture2D(128, 128);
		flow.resumeButtonTex = button;

		pause = Scenes.Make("PauseMenu").AddComponent<PauseMenuScript>();
		pause.myPauseButton = Scenes.Make("PauseButton", 8, 4);
		pause.myResumeButton = Scenes.Make("ResumeButton", 0, 2);
		pause.myRestartButton = Scenes.Make("RestartButton", 0, 0);
		pause.myHomeButton = Scenes.Make("HomeButton", 0, -2);
		foreach (GameObject shown in new[] { pause.myResumeButton, pause.myRestartButton, pause.myHomeButton, pause.myPauseButton }) {
			Scenes.Box(shown, 1, 1, true).transform.position = new Vector3(shown.transform.position.x, shown.transform.position.y, -1);
			shown.SetActive(shown == pause.myPauseButton);
		}
		music = Scenes.Make("BackgroundMusic").AddComponent<AudioSource>();
		music.clip = Scenes.Clip("music", 600);
		music.Play();
	}

	/// <summary>The texts that the last GUI pass drew.</summary>
	public string Texts() {
		System.Text.StringBuilder texts = new System.Text.StringBuilder();
		foreach (GUIDrawn drawn in Engine.Drawn) {
			if (drawn.text != null) {
				texts.AppendLine(drawn.text);
			}
		}
		return texts.ToString();
	}

	public int Stars() {
		return Engine.Drawn.FindAll(drawn => drawn.texture == star).Count;
	}
}
