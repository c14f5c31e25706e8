/*
 * Exercises the menu and the floor flow. The menu is built by hand: MenuGUIScript plus a disabled
 * HowToPlayScript that shares its buttons. Floor fixtures expose flow, pause, attributes, texts
 * and stars. Outcomes are read from button visibility, background sprite names, Time.timeScale and
 * the scenes listed in Engine.Loads.
 */
using UnityEngine;
using Xunit;

public class FlowTests {
	static GameObject MenuButton(string name, float x, bool shown) {
		GameObject button = Scenes.Make(name, x, 0);
		Scenes.Box(button, 1, 1, true);
		button.SetActive(shown);
		return button;
	}

	/// <summary>
	/// The help script reuses the menu's buttons, with the credits button as its myQuitButton. It
	/// starts disabled, so only the menu reacts at first.
	/// </summary>
	static MenuGUIScript Menu(out HowToPlayScript help) {
		Engine.Reset(Scenes.Menu);
		Scenes.Camera();
		GameObject menu = Scenes.Make("Menu", 0, 3);
		menu.AddComponent<SpriteRenderer>();
		MenuGUIScript script = menu.AddComponent<MenuGUIScript>();
		script.myStartButton = MenuButton("StartButton", -4, true);
		script.myHowToButton = MenuButton("HowToPlayButton", -2, true);
		script.myCreditsButton = MenuButton("CreditsButton", 0, true);
		script.myControlsButton = MenuButton("ControlsButton", 2, true);
		script.myReturnButton = MenuButton("ReturnButton", 4, false);
		script.backgroundMainMenuSprite = Scenes.Art("mainMenu");
		script.backgroundHowToPlaySprite = Scenes.Art("howToPlay");
		script.backgroundCreditsSprite = Scenes.Art("credits");
		script.backgroundControlsSprite = Scenes.Art("controls");
		help = menu.AddComponent<HowToPlayScript>();
		help.enabled = false;
		help.myReturnButton = script.myReturnButton;
		help.myStartButton = script.myStartButton;
		help.myHowToButton = script.myHowToButton;
		help.myQuitButton = script.myCreditsButton;
		help.backgroundMainMenuSprite = script.backgroundMainMenuSprite;
		return script;
	}

	/// <summary>
	/// A touch for one frame, then a frame with no touch: one full press and release.
	/// </summary>
	static void Tap(GameObject button) {
		Scenes.Touch(button.transform.position);
		Engine.Frame();
		Engine.Touches.Clear();
		Engine.Frame();
	}

	[Fact]
	public void MenuShowsAPageAndReturns() {
		HowToPlayScript help;
		MenuGUIScript menu = Menu(out help);
		SpriteRenderer background = menu.GetComponent<SpriteRenderer>();
		Assert.DoesNotContain("Exception", Scenes.Printed(55));

		// A touch on empty space at (0, -3) opens no page.
		Scenes.Touch(new Vector3(0, -3, 0));
		Engine.Frame();
		Assert.False(menu.myReturnButton.activeSelf);

		// A page hides the four main buttons and shows only Return; Return brings them back.
		Tap(menu.myControlsButton);
		Assert.Equal("controls", background.sprite.name);
		Assert.True(menu.myReturnButton.activeSelf);
		Assert.False(menu.myStartButton.activeSelf || menu.myHowToButton.activeSelf || menu.myCreditsButton.activeSelf || menu.myControlsButton.activeSelf);

		Tap(menu.myReturnButton);
		Assert.Equal("mainMenu", background.sprite.name);
		Assert.False(menu.myReturnButton.activeSelf);
		Assert.True(menu.myStartButton.activeSelf && menu.myHowToButton.activeSelf && menu.myCreditsButton.activeSelf && menu.myControlsButton.activeSelf);

		Tap(menu.myHowToButton);
		Assert.Equal("howToPlay", background.sprite.name);
		// The enabled scripts are swapped by hand, so HowToPlayScript handles this Return and must
		// hand control back to the menu.
		menu.enabled = false;
		help.enabled = true;
		Tap(menu.myReturnButton);
		Assert.Equal("mainMenu", background.sprite.name);
		Assert.True(menu.enabled);
		Assert.False(help.enabled);
		Assert.True(menu.myHowToButton.activeSelf);
	}

	[Fact]
	public void MenuIgnoresTouchesInItsFirstSecondThenStartsFloor1() {
		HowToPlayScript help;
		MenuGUIScript menu = Menu(out help);
		Scenes.Touch(menu.myStartButton.transform.position);
		Scenes.Seconds(0.98f);
		Assert.Empty(Engine.Loads);
		Scenes.Seconds(0.04f);
		Assert.Equal(new[] { Scenes.Floor1 }, Engine.Loads);
	}

	/// <summary>
	/// Touches the results button, 256 GUI pixels right of and below the screen centre.
	/// </summary>
	static void PressResultsButton() {
		Scenes.TouchGui(Screen.width / 2 - 256 + 512, Screen.height / 2 + 256);
		Engine.Frame();
	}

	[Fact]
	public void ExitBringsTheResultsScreenWhoseButtonLoadsTheNextFloor() {
		Floor floor = new Floor(Scenes.Floor1, 1);
		Scenes.Box(Scenes.Make("Gem", -2, 0, null, "Gem"));
		GameObject exit = Scenes.Make("Exit", 0, 0);
		Scenes.Box(exit, 1, 1, true);
		exit.AddComponent<EndLevelScript>().LevelTransition = floor.flow.gameObject;
		Engine.Frame();
		Assert.Contains("Floor 1 Welcome", floor.Texts());

		Scenes.TouchGui(Screen.width / 2 - 256, Screen.height / 2);
		Engine.Frame();
		Engine.Touches.Clear();
		Engine.Keys.Add(KeyCode.RightArrow);
		Scenes.Seconds(1);
		Engine.Keys.Clear();

		Assert.True(floor.flow.levelCompleted);
		string texts = floor.Texts();
		Assert.Contains("Floor 1 Completed", texts);
		Assert.DoesNotContain("Floor 1 Welcome", texts);
		Assert.Contains("You raided 1 Gems", texts);
		Assert.Contains("Ghosts stole 0 Gems", texts);
		Assert.Contains("You missed 1 Gems", texts);
		Assert.Contains("Escaped Floor in 0 seconds", texts);
		Assert.Equal(3, floor.Stars());
		Assert.Equal(0, Time.timeScale);

		PressResultsButton();
		Assert.Equal(new[] { Scenes.Floor2 }, Engine.Loads);
	}

	[Fact]
	public void IntroCardButtonStartsTime() {
		Floor floor = new Floor(Scenes.Floor1, 1);
		// With the pause object destroyed, time stays at 0 until the intro card's point is
		// touched.
		Object.Destroy(floor.pause.gameObject);
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		Scenes.TouchGui(Screen.width / 2 - 256, Screen.height / 2);
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GemsDrainedBelowZeroBringTheDefeatScreenWhoseButtonReloads() {
		// One GemDrain(1) reaches defeat here, and that results button reloads the same floor.
		Floor floor = new Floor(Scenes.Floor2, 3);
		Engine.Frame();
		floor.attributes.GemDrain(1);
		Engine.Frame();
		Assert.True(floor.flow.levelDefeat);
		Assert.Contains("Sarah's Journal - Defeat", floor.Texts());
		Assert.Equal(0, Time.timeScale);
		PressResultsButton();
		Assert.Equal(new[] { Scenes.Floor2 }, Engine.Loads);
	}

	[Fact]
	public void Floor2ResultsButtonGoesToTheMenu() {
		Floor floor = new Floor(Scenes.Floor2, 3);
		Engine.Frame();
		floor.flow.levelCompleted = true;
		Engine.Frame();
		Assert.Contains("Floor 2 Completed", floor.Texts());
		PressResultsButton();
		Assert.Equal(new[] { Scenes.Menu }, Engine.Loads);
	}

	[Fact]
	public void StarBandsAtTheirEdges() {
		int[,] bands = { { 4, 1 }, { 5, 2 }, { 13, 3 }, { 14, 4 }, { 17, 4 }, { 18, 5 }, { 20, 5 } };
		for (int i = 0; i < bands.GetLength(0); i++) {
			Floor floor = new Floor(Scenes.Floor1, 20);
			Engine.Frame();
			floor.attributes.GemCounter = bands[i, 0];
			Engine.Frame();
			floor.flow.levelCompleted = true;
			Engine.Frame();
			Assert.Equal(bands[i, 1], floor.Stars());
		}
	}

	[Fact]
	public void GhostsLeaveUnderTwoThirdsAndOneThirdOfTheGems() {
		Floor floor = new Floor(Scenes.Floor1, 10);
		Engine.Frame();
		GameObject[] gems = GameObject.FindGameObjectsWithTag("Gem");
		int[] remaining = { 7, 6, 4, 3 };
		bool[,] shown = { { true, true }, { false, true }, { false, true }, { false, false } };
		int destroyed = 0;
		for (int i = 0; i < remaining.Length; i++) {
			while (10 - destroyed > remaining[i]) {
				Object.Destroy(gems[destroyed++]);
			}
			Engine.Frame();
			Assert.Equal(shown[i, 0], floor.ghost1.activeSelf);
			Assert.Equal(shown[i, 1], floor.ghost2.activeSelf);
		}
	}

	[Fact]
	public void PauseStopsTimeAndMusicAndResumeStartsThemAgain() {
		Floor floor = new Floor(Scenes.Floor1, 3);
		// Time runs after two frames. Pausing stops time and music and swaps the pause button for
		// resume, restart and home; resume reverses all of it.
		Engine.Frames(2);
		Assert.Equal(1, Time.timeScale);

		Tap(floor.pause.myPauseButton);
		Assert.Equal(0, Time.timeScale);
		Assert.False(floor.music.isPlaying);
		Assert.True(floor.pause.myResumeButton.activeSelf && floor.pause.myRestartButton.activeSelf && floor.pause.myHomeButton.activeSelf);
		Assert.False(floor.pause.myPauseButton.activeSelf);

		Tap(floor.pause.myResumeButton);
		Assert.Equal(1, Time.timeScale);
		Assert.True(floor.music.isPlaying);
		Assert.True(floor.pause.myPauseButton.activeSelf);
		Assert.False(floor.pause.myResumeButton.activeSelf);
	}

	[Fact]
	public void RestartReloadsTheFloorAndHomeLoadsTheMenu() {
		Floor floor = new Floor(Scenes.Floor1, 3);
		Engine.Frame();
		Tap(floor.pause.myPauseButton);
		Tap(floor.pause.myRestartButton);
		Assert.Equal(new[] { Scenes.Floor1 }, Engine.Loads);

		floor = new Floor(Scenes.Floor1, 3);
		Engine.Frame();
		Tap(floor.pause.myPauseButton);
		Tap(floor.pause.myHomeButton);
		Assert.Equal(new[] { Scenes.Menu }, Engine.Loads);
	}
}
