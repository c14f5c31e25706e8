/*
 * Drives the artifact puzzle end to end. The Puzzle fixture is a Player that wires an interact
 * button, three code blocks, a HUD artifact viewer and a symbol prefab, and each test moves the
 * player, touches the button and runs frames or seconds. Results are read from sprite names,
 * Animator bools read through Flag, textures in Engine.Drawn, played clips and script fields.
 * Block indices double as colour IDs, and symbol IDs 0 to 5 index letters and symbols in the order
 * M, O, R, L, E, Y.
 */
using UnityEngine;
using Xunit;

public class ArtifactTests {
	class Puzzle : Player {
		public InteractButtonScript button;
		public ArtifactViewerScript viewer;
		public CodeBlockScript[] blocks = new CodeBlockScript[3];
		public Texture2D[] letters = new Texture2D[6];
		public Sprite[] symbols = new Sprite[6];

		/// <summary>
		/// The player starts at (0, -5), the spot StandAt goes back to. The bare Symbol object
		/// becomes the pickup animation prefab, whose copy the first test finds as Symbol(Clone).
		/// </summary>
		public Puzzle() : base(Scenes.Floor1, 0, -5) {
			GameObject prefab = Scenes.Make("Symbol");
			prefab.AddComponent<SpriteRenderer>();
			prefab.AddComponent<ArtifactPickupAnimScript>();
			attributes.artifactSymbolAnimObject = Engine.Prefab(prefab.transform);

			GameObject go = Scenes.Make("InteractButton", 7, -3);
			go.transform.position = new Vector3(7, -3, -1);
			Scenes.Box(go, 1, 1, true);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<AudioSource>();
			button = go.AddComponent<InteractButtonScript>();
			button.MyPlayer = this.go;
			button.MyPlayerInteractCollider = interact;
			button.InactiveButton = Scenes.Art("inactive");
			button.ActiveOrange = Scenes.Art("orange");
			button.ActivePurple = Scenes.Art("purple");
			button.ActiveAqua = Scenes.Art("aqua");
			button.symbolDemonicRuneTex = Scenes.Art("rune");
			button.codeBlockActivate = Scenes.Clip("rotate");
			button.codeBlockInactive = Scenes.Clip("inactive");
			for (int i = 0; i < 6; i++) {
				letters[i] = new Texture2D(64, 64);
				// Sprite i is named by the i-th letter, so symbols[3] is the sprite named L,
				// matching symbolSpriteL below.
				symbols[i] = Scenes.Art("MORLEY".Substring(i, 1));
			}
			button.symbolSpriteM = symbols[0];
			button.symbolSpriteO = symbols[1];
			button.symbolSpriteR = symbols[2];
			button.symbolSpriteL = symbols[3];
			button.symbolSpriteE = symbols[4];
			button.symbolSpriteY = symbols[5];

			for (int i = 0; i < 3; i++) {
				// Blocks sit at x 10, 12 and 14, each with a Symbol Point child one unit above it.
				// Because myColorID is i, block 0 is orange, block 1 purple and block 2 aqua.
				GameObject block = Scenes.Make("CodeBlock", 10 + 2 * i, 0, null, "CodeBlock");
				Scenes.Box(block, 1, 1, true);
				block.AddComponent<SpriteRenderer>();
				block.AddComponent<AudioSource>();
				Scenes.Make("Symbol Point", 10 + 2 * i, 1, block.transform);
				blocks[i] = block.AddComponent<CodeBlockScript>();
				blocks[i].myColorID = i;
				// -1 means no symbol yet; the held-press test expects it to stay -1 while the
				// block cannot be activated.
				blocks[i].mySymbolID = -1;
				blocks[i].orangeColorBlock = button.ActiveOrange;
				blocks[i].purpleColorBlock = button.ActivePurple;
				blocks[i].aquaColorBlock = button.ActiveAqua;
				blocks[i].deactivatedBlock = Scenes.Art("deactivated");
				blocks[i].completedBlock = Scenes.Art("completed");
				blocks[i].symbolTexture_M = letters[0];
				blocks[i].symbolTexture_O = letters[1];
				blocks[i].symbolTexture_R = letters[2];
				blocks[i].symbolTexture_L = letters[3];
				blocks[i].symbolTexture_E = letters[4];
				blocks[i].symbolTexture_Y = letters[5];
				blocks[i].codeBlockCorrect = Scenes.Clip("correct");
			}

			GameObject hud = Scenes.Make("HUD_ArtifactViewer", -6, 4);
			viewer = hud.AddComponent<ArtifactViewerScript>();
			viewer.MyPlayer = this.go;
			viewer.codeBlockForSymbols = blocks[0].gameObject;
			viewer.artifactPointA = Scenes.Make("PointA", -6, 4, hud.transform).transform;
			viewer.artifactPointB = Scenes.Make("PointB", -5, 4, hud.transform).transform;
			viewer.artifactPointC = Scenes.Make("PointC", -4, 4, hud.transform).transform;
			Engine.Frame();
		}

		/// <summary>
		/// One frame at (0, -5), then one at place, so two calls for the same place still move the
		/// player away and back.
		/// </summary>
		public void StandAt(Vector3 place) {
			go.transform.position = new Vector3(0, -5, 0);
			Engine.Frame();
			go.transform.position = place;
			Engine.Frame();
		}

		/// <summary>
		/// Touches for exactly one frame, then lifts the touch, so each call is a single tap rather
		/// than a hold.
		/// </summary>
		public void Press() {
			Scenes.Touch(button.transform.position);
			Engine.Frame();
			Engine.Touches.Clear();
		}

		public string ButtonSprite() {
			return button.GetComponent<SpriteRenderer>().sprite.name;
		}

		public bool Flag(string name) {
			return GameObject.Find("ViewerSprite").GetComponent<Animator>().GetBool(name);
		}
	}

	/// <summary>
	/// Artifacts are picked up purple, orange, aqua. The viewer flag goes purple, orangePurple,
	/// all, and each symbol flies to the point for its colour: PointA for 0, PointB for 1, PointC
	/// for 2.
	/// </summary>
	[Fact]
	public void ThreeArtifactsArePickedUpSentToTheirSlotsAndShown() {
		Puzzle puzzle = new Puzzle();
		int[] colours = { 1, 0, 2 };
		int[] symbols = { 3, 0, 5 };
		string[] sprites = { "purple", "orange", "aqua" };
		string[] flags = { "purple", "orangePurple", "all" };
		Transform[] slots = { puzzle.viewer.artifactPointB, puzzle.viewer.artifactPointA, puzzle.viewer.artifactPointC };
		for (int i = 0; i < 3; i++) {
			GameObject artifact = Scenes.Make("Artifact", 3 * i, 5);
			Scenes.Box(artifact, 1, 1, true);
			artifact.AddComponent<ArtifactScript>().colorID = colours[i];
			artifact.GetComponent<ArtifactScript>().symbolID = symbols[i];
			Assert.Equal("inactive", puzzle.ButtonSprite());
			// The button stays inactive until the player stands on an artifact, then shows that
			// artifact's colour.
			puzzle.StandAt(artifact.transform.position);
			Assert.Equal(sprites[i], puzzle.ButtonSprite());

			puzzle.Press();
			Assert.False(artifact.activeSelf);
			Assert.True(puzzle.blocks[colours[i]].canBeActivated);
			Assert.Equal(sprites[i], puzzle.blocks[colours[i]].GetComponent<SpriteRenderer>().sprite.name);
			Assert.True(puzzle.Flag(flags[i]));
			// The clone carries the artifact's symbol sprite; for the first artifact that is
			// symbols[3], the L sprite.
			Transform symbol = GameObject.Find("Symbol(Clone)").transform;
			Assert.Equal(puzzle.symbols[symbols[i]], symbol.GetComponent<SpriteRenderer>().sprite);
			// One frame in, the symbol is nearly at scale 2. By 1.1 seconds it is below 1.1 and
			// within a tenth of its first distance to the slot. 0.2 seconds later it is gone, so
			// the next pass finds only its own clone.
			Engine.Frame();
			Assert.True(symbol.localScale.x > 1.9f);
			float gap = (symbol.position - slots[i].position).magnitude;
			Scenes.Seconds(1.1f);
			Assert.True(symbol.localScale.x < 1.1f);
			Assert.True((symbol.position - slots[i].position).magnitude < gap / 10);
			Scenes.Seconds(0.2f);
			Assert.Null(GameObject.Find("Symbol(Clone)"));
		}
		Assert.False(puzzle.Flag("orangePurple") || puzzle.Flag("orange"));
		Assert.Equal(3, puzzle.attributes.ArtifactCollectionCounter);
		for (int i = 0; i < 3; i++) {
			// GUI rects count y down from the top, so each letter must be drawn at screen x - 64
			// and Screen.height - screen y - 32.
			Vector3 point = Camera.main.WorldToScreenPoint(slots[i].position);
			Assert.Contains(Engine.Drawn, drawn => drawn.texture == puzzle.letters[symbols[i]] && drawn.rect.x == point.x - 64 && drawn.rect.y == Screen.height - point.y - 32);
		}
	}

	/// <summary>
	/// The combination {2, 0, 1} asks block 0 for R, block 1 for M and block 2 for O.
	/// </summary>
	[Fact]
	public void BlocksSteppedToTheCombinationOpenTheGate() {
		Puzzle puzzle = new Puzzle();
		GameObject gate = Scenes.Make("Gate", 20, 0);
		gate.AddComponent<AudioSource>();
		GameObject side1 = Scenes.Make("SideGate1", 20, 1, gate.transform);
		GameObject side2 = Scenes.Make("SideGate2", 20, -1, gate.transform);
		GateScript script = gate.AddComponent<GateScript>();
		script.gateCombination = new[] { 2, 0, 1 };
		script.codeBlocksToCheck = new[] { puzzle.blocks[0].gameObject, puzzle.blocks[1].gameObject, puzzle.blocks[2].gameObject };
		script.levelEndLight = Scenes.Make("LevelEndLight", 22, 0).AddComponent<Light>();
		Engine.Frame();
		foreach (CodeBlockScript block in puzzle.blocks) {
			block.canBeActivated = true;
		}
		for (int i = 0; i < 3; i++) {
			puzzle.StandAt(puzzle.blocks[i].transform.position);
			// The touch is held, not tapped, so the block keeps stepping until Scenes.Until with
			// limit 2 sees the wanted symbol.
			Scenes.Touch(puzzle.button.transform.position);
			Assert.True(Scenes.Until(() => puzzle.blocks[i].mySymbolID == script.gateCombination[i], 2));
			Assert.Contains(Engine.Drawn, drawn => drawn.texture == puzzle.letters[script.gateCombination[i]]);
			// Releasing and running a frame must leave exactly one clip played by that block.
			Engine.Touches.Clear();
			Engine.Frame();
			Assert.Single(puzzle.blocks[i].audio.playedClips);
		}
		Assert.Equal(Color.green, script.levelEndLight.color);
		Assert.True(puzzle.button.manifestSwirl);
		// 1.6 seconds after the last match the side gates have moved 1.2 units outward, from y 1
		// and -1 to 2.2 and -2.2.
		Scenes.Seconds(1.6f);
		Assert.Equal(2.2f, side1.transform.position.y, 0.05);
		Assert.Equal(-2.2f, side2.transform.position.y, 0.05);
		foreach (CodeBlockScript block in puzzle.blocks) {
			Assert.True(block.blockIsCompleted && !block.canBeActivated);
			Assert.Equal("completed", block.GetComponent<SpriteRenderer>().sprite.name);
		}
		Assert.True(puzzle.Flag("completed"));
		Assert.False(puzzle.viewer.enabled);
		Assert.Equal("rune", puzzle.ButtonSprite());
	}

	[Fact]
	public void HeldPressStepsOncePerDelayAndLockedBlocksOnlySoundInactive() {
		Puzzle puzzle = new Puzzle();
		puzzle.StandAt(puzzle.blocks[1].transform.position);
		Scenes.Touch(puzzle.button.transform.position);
		Scenes.Seconds(1);
		Assert.Equal(-1, puzzle.blocks[1].mySymbolID);
		Assert.Equal(new[] { "inactive", "inactive" }, puzzle.button.audio.playedClips.ConvertAll(clip => clip.name));

		// Unlocked at 4, a 1.2-second hold steps it 4, 5, 0, 1, wrapping after the sixth symbol.
		// That adds three clips to the two already played.
		puzzle.blocks[1].canBeActivated = true;
		puzzle.blocks[1].mySymbolID = 4;
		Scenes.Seconds(1.2f);
		Assert.Equal(1, puzzle.blocks[1].mySymbolID);
		Assert.Equal(5, puzzle.button.audio.playedClips.Count);

		Engine.Touches.Clear();
		// Holding Space instead also steps it, here from 1 to 3.
		Engine.Keys.Add(KeyCode.Space);
		Scenes.Seconds(1.2f);
		Assert.Equal(3, puzzle.blocks[1].mySymbolID);

		Engine.Keys.Clear();
		// Pressing with no block in reach must print no exception.
		puzzle.StandAt(new Vector3(0, -5, 0));
		Scenes.Touch(puzzle.button.transform.position);
		Assert.DoesNotContain("Exception", Scenes.Printed(30));
	}

	[Fact]
	public void CompletedBlocksAreNoLongerTargetable() {
		Puzzle puzzle = new Puzzle();
		puzzle.blocks[0].blockIsCompleted = true;
		puzzle.StandAt(puzzle.blocks[0].transform.position);
		Assert.Null(puzzle.interact.GetComponent<InteractScript>().CurrentInteractableObject);
		puzzle.StandAt(puzzle.blocks[1].transform.position);
		Assert.Equal(puzzle.blocks[1].gameObject, puzzle.interact.GetComponent<InteractScript>().CurrentInteractableObject);
	}

	[Fact]
	public void SwirlTurnsIntoTheRuneHalfwayAndItsEndTurnsTheViewerOff() {
		Puzzle puzzle = new Puzzle();
		puzzle.button.manifestSwirl = true;
		Scenes.Seconds(0.7f);
		Assert.Equal("inactive", puzzle.ButtonSprite());
		Assert.True(puzzle.viewer.enabled);
		Scenes.Seconds(0.1f);
		Assert.Equal("rune", puzzle.ButtonSprite());
		Assert.Equal(2, puzzle.button.transform.localScale.x);
		Scenes.Seconds(0.6f);
		Assert.True(puzzle.viewer.enabled);
		Assert.False(puzzle.Flag("completed"));
		Scenes.Seconds(0.2f);
		Assert.False(puzzle.button.manifestSwirl);
		Assert.True(puzzle.Flag("completed"));
		Assert.False(puzzle.viewer.enabled);
		Assert.Equal(2, puzzle.button.transform.localScale.x);
	}
}
