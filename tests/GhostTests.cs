/*
 * Checks ghost behaviour. The Ghost fixture stacks patrol, chase and blue attack scripts on one
 * object, and State names the first enabled one in that order. Tests move the player, step time
 * and read state, x position, sprite, sound, the floor lamp and gem counts.
 */
using UnityEngine;
using Xunit;

public class GhostTests {
	class Ghost {
		public GameObject go;
		public PatrolScript patrol;
		public ChaseScript chase;
		public BlueAttackScript attack;

		public Ghost(GameObject victim, float x, float y, params GameObject[] points) {
			go = Scenes.Make("Ghost", x, y);
			Scenes.Box(go, 1, 1, true);
			go.AddComponent<Rigidbody2D>();
			go.AddComponent<Animator>();
			go.AddComponent<AudioSource>();
			go.AddComponent<SpriteRenderer>();
			EnemyBlueGhostScript ghost = go.AddComponent<EnemyBlueGhostScript>();
			ghost.victim = victim;
			ghost.wispingSound = Scenes.Clip("wisp");
			patrol = go.AddComponent<PatrolScript>();
			patrol.myPatrolPoints = points;
			patrol.wispingSprite = Scenes.Art("wisp");
			patrol.normalPatrolSprite = Scenes.Art("ghost");
			chase = go.AddComponent<ChaseScript>();
			chase.player = victim;
			attack = go.AddComponent<BlueAttackScript>();
			attack.victim = victim;
			attack.ghostAttackSound = Scenes.Clip("attack");
		}

		public string State() {
			return patrol.enabled ? "patrol" : chase.enabled ? "chase" : attack.enabled ? "attack" : "none";
		}

		public string Sprite() {
			return go.GetComponent<SpriteRenderer>().sprite.name;
		}
	}

	static GameObject Point(string tag, float x, float y) {
		return Scenes.Make("Point", x, y, null, tag);
	}

	[Fact]
	public void GhostPatrolsAttacksInTheLightChasesThenWispsBackToItsPatrol() {
		Floor floor = new Floor(Scenes.Floor1, 3);
		floor.go.transform.position = Vector3.zero;
		floor.attributes.GemCounter = 3;
		// The ghost patrols from (-10, 0) toward (10, 0), past the player at the origin, who holds
		// three gems.
		Ghost ghost = new Ghost(floor.go, -10, 0, Point("StartPoint", -10, 0), Point("ReversePoint", 10, 0));
		Light lamp = floor.lamp.GetComponent<Light>();
		Animator gemTransfer = GameObject.Find("GemTransfer").GetComponent<Animator>();
		Engine.Frames(3);
		Assert.Equal("patrol", ghost.State());
		Assert.Equal("ghost", ghost.Sprite());

		// It stops to attack between x -2.01 and -1.8, and its first hit takes the count from 3 to
		// 1.
		Assert.True(Scenes.Until(() => ghost.State() != "patrol", 2));
		Assert.Equal("attack", ghost.State());
		Assert.True(ghost.go.GetComponent<Animator>().GetBool("attacking"));
		Assert.True(floor.attributes.isAttacked);
		float x = ghost.go.transform.position.x;
		Assert.True(x > -2.01f && x < -1.8f);
		Assert.True(Scenes.Until(() => floor.attributes.GemCounter != 3, 3));
		Assert.Equal(1, floor.attributes.GemCounter);
		Assert.True(gemTransfer.GetBool("attacked"));
		Scenes.Seconds(0.2f);
		Assert.Equal(Color.red, lamp.color);
		Assert.Equal(x, ghost.go.transform.position.x);

		// At 2.5 units the ghost switches to chase and holds still for 0.2 seconds before moving.
		floor.go.transform.position = new Vector3(2.5f, 0, 0);
		Engine.Frame();
		Assert.Equal("chase", ghost.State());
		Assert.False(floor.attributes.isAttacked);
		Scenes.Seconds(0.2f);
		Assert.Equal(x, ghost.go.transform.position.x);
		Scenes.Seconds(0.1f);
		Assert.True(ghost.go.transform.position.x > x + 0.2f);

		// Far away it goes back to patrol, wisping with the wisp sprite and sound for under 1.5
		// seconds.
		floor.go.transform.position = new Vector3(30, 0, 0);
		Engine.Frames(2);
		Assert.Equal("patrol", ghost.State());
		Assert.True(ghost.patrol.IsWisping);
		Assert.Equal("wisp", ghost.Sprite());
		Assert.Equal("wisp", ghost.go.audio.clip.name);
		Scenes.Seconds(1.5f);
		Assert.False(ghost.patrol.IsWisping);
		Assert.Equal("ghost", ghost.Sprite());
		Assert.Equal("patrol", ghost.State());
	}

	[Fact]
	public void PatrolTurnsAtItsStartReverseAndLoopPoints() {
		string[] lastTags = { "ReversePoint", "LoopPoint" };
		string[] routes = { "0121012", "0120120" };
		for (int i = 0; i < 2; i++) {
			Engine.Reset(Scenes.Floor1);
			Ghost ghost = new Ghost(null, 0, 0, Point("StartPoint", 0, 0), Point("ReversePoint", 4, 0), Point(lastTags[i], 4, 4));
			string route = "";
			for (int frame = 0; frame < 400 && route.Length < 7; frame++) {
				Engine.Frame();
				string at = ghost.patrol.patrolCounter.ToString();
				if (!route.EndsWith(at)) {
					route += at;
				}
			}
			Assert.Equal(routes[i], route);
		}
	}

	[Fact]
	public void DrainWaitsTwoSecondsThenHitsEachSecondHarderEveryFourUntilDefeat() {
		Floor floor = new Floor(Scenes.Floor1, 3);
		floor.go.transform.position = Vector3.zero;
		floor.attributes.GemCounter = 20;
		new Ghost(floor.go, 0.5f, 0, Point("StartPoint", 0.5f, 0));
		Scenes.Seconds(1.96f);
		Assert.Equal(20, floor.attributes.GemCounter);

		string hits = "";
		float last = 0;
		int before = 20;
		for (int frame = 0; frame < 500 && !floor.flow.levelDefeat; frame++) {
			Engine.Frame();
			if (floor.attributes.GemCounter != before) {
				hits += before - floor.attributes.GemCounter;
				before = floor.attributes.GemCounter;
				Assert.True(Time.time - last > 0.99f);
				last = Time.time;
			}
		}
		Assert.Equal("22233334", hits);
		Assert.Equal(22, floor.attributes.GemsStolen);
		Assert.Equal(-2, floor.attributes.GemCounter);
	}

	[Fact]
	public void LampIsBackOnAndUnflickeredWhenTheGhostLeavesTheLight() {
		Floor floor = new Floor(Scenes.Floor1, 3);
		floor.go.transform.position = Vector3.zero;
		floor.attributes.GemCounter = 50;
		Ghost ghost = new Ghost(floor.go, 0.5f, 0, Point("StartPoint", 0.5f, 0));
		Light lamp = floor.lamp.GetComponent<Light>();
		Scenes.Seconds(2.1f);
		Assert.True(Scenes.Until(() => !lamp.enabled, 1));
		Assert.Equal(Color.red, lamp.color);
		floor.go.transform.position = new Vector3(2.5f, 0, 0);
		Engine.Frame();
		Assert.Equal("chase", ghost.State());
		Assert.True(lamp.enabled);
		Assert.Equal(new Color(252 / 255f, 253 / 255f, 194 / 255f, 1), lamp.color);
		Scenes.Seconds(0.2f);
		Assert.True(lamp.enabled);
	}
}
