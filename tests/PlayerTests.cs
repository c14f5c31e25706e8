/*
 * Covers player movement and what the player touches: arrow and touch-pad walking, the gem meter,
 * doors, room layers, wall highlights and objects removed on contact. Pad, Meter and Door build
 * their objects around a Player. Tests check positions, angles, animator bools, sprite names and
 * played clips.
 */
using UnityEngine;
using Xunit;

public class PlayerTests {
	/// <summary>
	/// Eight direction colliders go around (-6, -3), one every 45 degrees anticlockwise from Right,
	/// offset by rounded cos and sin. At 45 degrees (0.707, 0.707) rounds to (1, 1), so
	/// UpRightCollider sits at (-5, -2).
	/// </summary>
	static GameObject Pad(Player player) {
		player.movement.useTouchMovement = true;
		player.movement.myWalkSound1 = player.movement.myWalkSound2 = Scenes.Clip("step", 0.8f);
		GameObject pad = Scenes.Make("DirectionColliders", -6, -3);
		player.movement.directionColliders = pad;
		string[] names = { "RightCollider", "UpRightCollider", "UpCollider", "UpLeftCollider", "LeftCollider", "DownLeftCollider", "DownCollider", "DownRightCollider" };
		for (int i = 0; i < names.Length; i++) {
			float angle = i * 45 * (float)System.Math.PI / 180;
			GameObject direction = Scenes.Make(names[i], -6 + (float)System.Math.Round(System.Math.Cos(angle)), -3 + (float)System.Math.Round(System.Math.Sin(angle)), pad.transform);
			direction.transform.position = direction.transform.position + new Vector3(0, 0, -1);
			Scenes.Box(direction, 0.8f, 0.8f, true);
		}
		return pad;
	}

	/// <summary>
	/// Three decimals absorb float drift from steps and rotations in exact comparisons.
	/// </summary>
	static float Near(float value) {
		return (float)System.Math.Round(value, 3);
	}

	[Fact]
	public void ArrowKeysMoveOneStepAPhysicsStepOneArrowAtATime() {
		Player player = new Player();
		Engine.Keys.Add(KeyCode.RightArrow);
		Engine.Keys.Add(KeyCode.UpArrow);
		Engine.Frames(10);
		Assert.Equal(1f, Near(player.go.transform.position.x));
		Assert.Equal(0f, Near(player.go.transform.position.y));
		Engine.Keys.Clear();
		Engine.Keys.Add(KeyCode.DownArrow);
		Engine.Frames(5);
		Assert.Equal(-0.5f, Near(player.go.transform.position.y));
	}

	[Fact]
	public void TouchPadMovesTurnsAnimatesAndStepsWithSound() {
		Player player = new Player();
		GameObject pad = Pad(player);
		Transform sprite = player.go.transform.FindChild("PlayerSprite");
		Animator padAnim = GameObject.Find("DPad").GetComponent<Animator>();
		Scenes.Touch(pad.transform.FindChild("UpCollider").position);
		Scenes.Seconds(0.48f);

		Assert.Equal(2.4f, Near(player.go.transform.position.y));
		Assert.Equal(90f, Near(sprite.eulerAngles.z));
		Assert.True(padAnim.GetBool("upPressed"));
		Assert.True(sprite.GetComponent<Animator>().GetBool("moving"));
		Assert.Empty(player.go.audio.playedClips);
		Engine.Frames(2);
		Assert.Single(player.go.audio.playedClips);
		Scenes.Seconds(0.6f);
		Assert.Single(player.go.audio.playedClips);
		Scenes.Seconds(0.28f);
		Assert.Equal(2, player.go.audio.playedClips.Count);

		// Left turns the sprite to 180 degrees and moves the pad's pressed flag from up to left.
		Scenes.Touch(pad.transform.FindChild("LeftCollider").position);
		Engine.Frame();
		Assert.Equal(180f, Near(sprite.eulerAngles.z));
		Assert.True(padAnim.GetBool("leftPressed"));
		Assert.False(padAnim.GetBool("upPressed"));

		Scenes.Touch(new Vector3(8, 4.5f, 0));
		Engine.Frame();
		Assert.Equal(3.15f, pad.transform.localScale.x);

		Engine.Touches.Clear();
		Assert.DoesNotContain("Exception", Scenes.Printed(2));
	}

	[Fact]
	public void DiagonalsMoveSevenTenthsOfAStepOnEachAxis() {
		Player player = new Player();
		GameObject pad = Pad(player);
		Scenes.Touch(pad.transform.FindChild("DownLeftCollider").position);
		Engine.Frames(10);
		Assert.Equal(-0.7f, Near(player.go.transform.position.x));
		Assert.Equal(-0.7f, Near(player.go.transform.position.y));
		Assert.Equal(225f, Near(player.go.transform.FindChild("PlayerSprite").eulerAngles.z));
		Assert.True(GameObject.Find("DPad").GetComponent<Animator>().GetBool("downLeftPressed"));
	}

	static GemCounterScript Meter(Player player) {
		GameObject meter = Scenes.Make("GemMeter", 6, 4);
		meter.AddComponent<SpriteRenderer>();
		GemCounterScript counter = meter.AddComponent<GemCounterScript>();
		counter.MyPlayer = player.go;
		counter.gemTextureToDisplay = new Texture2D(128, 64);
		counter.goodGemBarTex = Scenes.Art("good");
		counter.weakenedGemBarTex = Scenes.Art("weakened");
		counter.criticalGemBarTex = Scenes.Art("critical");
		return counter;
	}

	[Fact]
	public void WalkingIntoGemsAndTheKeyPicksThemUpAndFillsTheMeter() {
		Player player = new Player();
		GemCounterScript meter = Meter(player);
		for (int i = 1; i <= 3; i++) {
			Scenes.Box(Scenes.Make("Gem", 1.5f * i, 0, null, "Gem"));
		}
		Scenes.Box(Scenes.Make("Key", 6, 0));
		Engine.Keys.Add(KeyCode.RightArrow);
		Scenes.Seconds(0.6f);

		Assert.Equal(2, player.attributes.GemCounter);
		Assert.Single(GameObject.FindGameObjectsWithTag("Gem"));
		Assert.Equal(new[] { "gemPickup", "gemPickup" }, player.go.audio.playedClips.ConvertAll(clip => clip.name));
		Assert.Equal(0.8f + 6 * 2 / 3f, meter.transform.localScale.x, 4);
		Assert.Equal("good", meter.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains(Engine.Drawn, drawn => drawn.text == " 2 / 3 ");

		Scenes.Seconds(1.5f);
		Assert.Equal(3, player.attributes.GemCounter);
		Assert.True(player.attributes.HasKey);
		Assert.Null(GameObject.Find("Key"));
		Assert.Equal("keyPickup", player.go.audio.playedClips[3].name);
	}

	[Fact]
	public void MeterSpriteBandsAtTheirEdges() {
		string[] bands = { "critical", "critical", "weakened", "weakened", "weakened", "good" };
		int[] held = { 0, 1, 2, 3, 4, 5 };
		for (int i = 0; i < held.Length; i++) {
			Player player = new Player();
			GemCounterScript meter = Meter(player);
			for (int j = held[i]; j < 10; j++) {
				Scenes.Make("Gem", j, 30, null, "Gem");
			}
			player.attributes.GemCounter = held[i];
			Engine.Frame();
			Assert.Equal(bands[i], meter.GetComponent<SpriteRenderer>().sprite.name);
		}
	}

	class Door {
		public DoorScript script;
		public Transform sprite;
		public Collider2D welcome;
		public Collider2D goodbye;

		/// <summary>
		/// The door is a 4 by 4 trigger at the origin with its pivot at (-1, 0). The welcome mat
		/// (openNormal) is at y -1 and the goodbye mat at y 1.
		/// </summary>
		public Door() {
			GameObject door = Scenes.Make("Door", 0, 0);
			Scenes.Box(door, 4, 4, true);
			door.AddComponent<AudioSource>();
			script = door.AddComponent<DoorScript>();
			script.LockedDoor = Scenes.Art("locked");
			script.UnlockedDoor = Scenes.Art("unlocked");
			script.doorLockedSound = Scenes.Clip("locked");
			script.doorUnlockSound = Scenes.Clip("unlock");
			script.doorOpenSound = Scenes.Clip("open");
			script.doorSlamSound = Scenes.Clip("slam");
			Scenes.Make("DoorPivot", -1, 0, door.transform);
			sprite = Scenes.Make("DoorSprite", 0, 0, door.transform).transform;
			sprite.gameObject.AddComponent<SpriteRenderer>();
			welcome = Mat("DoorWelcomeMat", -1, true, door);
			goodbye = Mat("DoorGoodbyeMat", 1, false, door);
		}

		static Collider2D Mat(string name, float y, bool openNormal, GameObject door) {
			GameObject mat = Scenes.Make(name, 0, y, door.transform);
			mat.AddComponent<DoorTriggerAttributes>().openNormal = openNormal;
			return Scenes.Box(mat, 1, 1, true);
		}

		public string[] Sounds() {
			return script.audio.playedClips.ConvertAll(clip => clip.name).ToArray();
		}
	}

	[Fact]
	public void DoorsSwingBothWaysAboutThePivotAndSlamBackExactly() {
		Player player = new Player(Scenes.Floor1, 0, -4);
		Door door = new Door();
		Engine.Frame();
		float[] swings = { 90, -90 };
		float[] mats = { -1, 1 };
		for (int i = 0; i < 2; i++) {
			player.go.transform.position = new Vector3(0, mats[i], 0);
			Engine.Frame();
			Assert.False(door.welcome.enabled || door.goodbye.enabled);
			Engine.Frames(7);
			Assert.Equal((swings[i] + 360) % 360, Near(door.sprite.eulerAngles.z));
			Assert.Equal(-1f, Near(door.sprite.position.x));
			Assert.Equal(swings[i] / 90, Near(door.sprite.position.y));

			player.go.transform.position = new Vector3(0, 4 * mats[i] * 1.5f, 0);
			Engine.Frames(8);
			Assert.Equal(Quaternion.identity, door.sprite.rotation);
			Assert.Equal(Vector3.zero, door.sprite.position);
			Assert.True(door.welcome.enabled && door.goodbye.enabled);
		}
		Assert.Equal(new[] { "open", "slam", "open", "slam" }, door.Sounds());
		Assert.Equal("unlocked", door.sprite.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void LockedDoorStaysShutWithoutTheKeyAndOpensWithIt() {
		Player player = new Player(Scenes.Floor1, 0, -4);
		Door door = new Door();
		door.script.IsLocked = true;
		Engine.Frame();
		Assert.Equal("locked", door.sprite.GetComponent<SpriteRenderer>().sprite.name);
		player.go.transform.position = new Vector3(0, -1, 0);
		Engine.Frames(8);
		Assert.Equal(new[] { "locked" }, door.Sounds());
		Assert.Equal(Quaternion.identity, door.sprite.rotation);

		player.go.transform.position = new Vector3(0, -4, 0);
		Engine.Frame();
		player.attributes.HasKey = true;
		player.go.transform.position = new Vector3(0, -1, 0);
		Engine.Frames(8);
		Assert.Equal(new[] { "locked", "unlock", "open" }, door.Sounds());
		Assert.Equal(90f, Near(door.sprite.eulerAngles.z));
	}

	[Fact]
	public void RoomsMoveThemselvesAndEveryChildToTheLayerOfThePlayer() {
		Player player = new Player(Scenes.Floor1, -10, 0);
		GameObject room = Scenes.Make("Room", 0, 0);
		Scenes.Box(room, 6, 6, true);
		room.AddComponent<LightCulling>();
		GameObject lamp = Scenes.Make("RoomLamp", 1, 1, room.transform);
		GameObject hidden = Scenes.Make("Shelf", 2, 1, lamp.transform);
		hidden.SetActive(false);
		Engine.Frame();
		player.go.transform.position = Vector3.zero;
		Engine.Frame();
		int inRoom = LayerMask.NameToLayer("PlayerInRoom");
		Assert.True(room.layer == inRoom && lamp.layer == inRoom && hidden.layer == inRoom);
		player.go.transform.position = new Vector3(-10, 0, 0);
		Engine.Frame();
		int notInRoom = LayerMask.NameToLayer("PlayerNotInRoom");
		Assert.True(room.layer == notInRoom && lamp.layer == notInRoom && hidden.layer == notInRoom);
	}

	[Fact]
	public void HighlightedWallsPulseAndTouchedObjectsGo() {
		Player player = new Player(Scenes.Floor1, -10, 0);
		GameObject wall = Scenes.Make("Wall", 5, 5);
		wall.AddComponent<SpriteRenderer>().material.color = Color.black;
		HighlightWallScript highlight = wall.AddComponent<HighlightWallScript>();
		highlight.highlightColor = Color.white;
		highlight.timeForFading = 1;
		GameObject vase = Scenes.Make("Vase", 0, 0);
		Scenes.Box(vase, 1, 1, true);
		vase.AddComponent<DestroyOnPlayerCollisionScript>();
		Engine.Frame();
		Renderer look = wall.GetComponent<Renderer>();
		Assert.Equal(0.98f, Near(look.material.color.r));
		Scenes.Seconds(0.48f);
		Assert.Equal(0.5f, Near(look.material.color.g));
		Scenes.Seconds(0.5f);
		Assert.Equal(0f, Near(look.material.color.b));
		Scenes.Seconds(1);
		Assert.Equal(1, look.material.color.r, 0.021);

		// The vase stays until the player moves onto it.
		Assert.NotNull(GameObject.Find("Vase"));
		player.go.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.Null(GameObject.Find("Vase"));
	}
}
