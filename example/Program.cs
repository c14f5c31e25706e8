/*
 * Builds the floor's scene by hand after Engine.Reset, which must come first because it empties
 * Engine.Scene and every new GameObject joins that list. Make names, parents and places an object,
 * and Box gives it a collider, set as a trigger where the physics step should send
 * OnTriggerEnter2D. Main wires the level scripts' fields to these objects, then steps frames and
 * feeds touches and keys through Engine's lists between them. Print reads Engine.Drawn, which
 * holds only the latest OnGUI pass, so it must follow the frame it reports.
 */
using System;
using UnityEngine;

/// <summary>
/// Does the engine's part for floor 1: makes in code the objects that its scripts look up, then plays it through
/// the stand-in's frames: a touch on the intro card's button, the right arrow held until the player has walked
/// over the gems into the exit. Prints what the results screen drew.
/// </summary>
static class Program {
	static GameObject Make(string name, float x, float y, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static void Box(GameObject go, bool trigger) {
		go.AddComponent<BoxCollider2D>().isTrigger = trigger;
	}

	static void Main() {
		Engine.Reset("MansionRaid_Level01_Welcome");
		Texture2D button = new Texture2D(256, 128);

		GameObject camera = Make("Main Camera", 0, 0, null);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();

		GameObject player = Make("Player", -4, 0, null);
		player.tag = "Player";
		Box(player, false);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerAttributesScript>();
		BasicMovementScript movement = player.AddComponent<BasicMovementScript>();
		movement.moveSpeedX = 0.1f;
		movement.moveSpeedY = 0.1f;
		Make("PlayerSprite", -4, 0, player.transform).AddComponent<Animator>();
		Make("DPad", -7, -3, null).AddComponent<Animator>();
		Make("ViewerSprite", 7, 4, null).AddComponent<Animator>();

		GameObject ghost1 = Make("Ghost1", 0, 4, null);
		GameObject ghost2 = Make("Ghost2", 2, 4, null);
		GameObject transition = Make("MansionRaidLevelTransition", 0, 0, null);
		transition.AddComponent<AudioSource>();
		LevelTransitionScript flow = transition.AddComponent<LevelTransitionScript>();
		flow.player = player;
		flow.Ghost1 = ghost1;
		flow.Ghost2 = ghost2;
		flow.backgroundImageTex = flow.backgroundEndImageTex = new Texture2D(1920, 1080);
		flow.starTex = flow.blankStarTex = new Texture2D(128, 128);
		flow.resumeButtonTex = button;
		flow.startGameSound = new AudioClip { name = "startGame", length = 2 };

		PauseMenuScript pause = Make("PauseMenu", 0, 0, null).AddComponent<PauseMenuScript>();
		pause.myPauseButton = Make("PauseButton", 8, 4, null);
		pause.myResumeButton = Make("ResumeButton", 0, 1, null);
		pause.myRestartButton = Make("RestartButton", 0, 0, null);
		pause.myHomeButton = Make("HomeButton", 0, -1, null);
		// Only the pause button starts active; while hidden, the other buttons are skipped by
		// GameObject.Find, the frame loop and the physics step.
		foreach (GameObject shown in new[] { pause.myPauseButton, pause.myResumeButton, pause.myRestartButton, pause.myHomeButton }) {
			Box(shown, true);
			shown.SetActive(shown == pause.myPauseButton);
		}
		Make("BackgroundMusic", 0, 0, null).AddComponent<AudioSource>();

		GameObject meter = Make("GemMeter", -6, 4, null);
		meter.AddComponent<SpriteRenderer>();
		GemCounterScript counter = meter.AddComponent<GemCounterScript>();
		counter.MyPlayer = player;
		counter.gemTextureToDisplay = new Texture2D(128, 64);

		for (int i = 0; i < 3; i++) {
			GameObject gem = Make("Gem", -1 + 1.5f * i, 0, null);
			gem.tag = "Gem";
			Box(gem, false);
		}
		// This fourth gem has no collider, so the physics step never finds it and no message
		// reaches it.
		Make("Gem", 3, -3, null).tag = "Gem";

		GameObject exit = Make("Exit", 4, 0, null);
		Box(exit, true);
		exit.AddComponent<EndLevelScript>().LevelTransition = transition;

		Engine.Frames(2);
		Print("The intro card");
		// A touch on the intro card's button, in the middle of the screen (touches are measured from the bottom).
		Engine.Touches.Add(new Vector2(Screen.width / 2 - 256 + 10, Screen.height / 2 - 10));
		// GUI.Button checks touch 0 during this frame's OnGUI pass. At 1920 by 1080 the touch is
		// at (714, 530), which it turns into (714, 550) measured from the top. Clearing it
		// afterwards keeps later frames from pressing again.
		Engine.Frame();
		Engine.Touches.Clear();

		Engine.Keys.Add(KeyCode.RightArrow);
		// Each frame adds 0.02 s of game time at timeScale 1, so the cap of 1000 frames ends the
		// walk after about 20 s if levelCompleted never turns true.
		for (int frame = 0; frame < 1000 && !flow.levelCompleted; frame++) {
			Engine.Frame();
		}
		Engine.Keys.Clear();
		// One frame with no key held, whose OnGUI pass fills Engine.Drawn for the results print.
		Engine.Frame();
		Print("The results screen");
	}

	static void Print(string title) {
		Console.WriteLine("== " + title);
		foreach (GUIDrawn drawn in Engine.Drawn) {
			// Items with no text, such as textures and buttons, are skipped.
			if (drawn.text != null) {
				Console.WriteLine(drawn.text.Trim());
			}
		}
	}
}
