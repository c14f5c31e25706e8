/*
 * Checks that a splash object with a one-second delay loads no level during its first second of
 * frames, but loads the menu on the next frame.
 */
using UnityEngine;
using Xunit;

public class SplashTests {
	[Fact]
	public void SplashLoadsTheMenuAfterItsDelayAndNotBefore() {
		Engine.Reset("MansionRaid_Splash");
		Scenes.Make("Splash").AddComponent<SplashScript>().timeDelay = 1;

		// Seconds(1) runs round(1 / 0.02) = 50 frames.
		Scenes.Seconds(1);
		Assert.Empty(Engine.Loads);

		Engine.Frame();
		Assert.Equal(new[] { Scenes.Menu }, Engine.Loads);
		Assert.Equal(Scenes.Menu, Application.loadedLevelName);
		Assert.Empty(Engine.Scene);
	}
}
