/*
 * Tests the menu scene: each option's tap, the play button, and the level name that a track loads.
 * The options are static, so the constructor turns all three off and restarts on the menu.
 */
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class menu {
	public menu() {
		reverseselect.reverse = timeselect.night = playersselect.multiplayer = false;
		game.Start();
	}

	[Theory]
	[InlineData("reverse", "reverseicon: <-", "reverseicon: ->")]
	[InlineData("time", "timeicon: night", "timeicon: day")]
	[InlineData("players", "playersicon: 2P", "playersicon: 1P")]
	public void ATapFlipsTheOptionWithItsClickAndTheIconFollows(string option, string on, string off) {
		var screen = game.Do("tap " + option);
		Assert.Contains(on, screen);
		Assert.Contains("played: " + option + " sound\n", screen);
		Assert.Contains(off, game.Do("tap " + option));
	}

	[Fact]
	public void PlayRunsTheCameraPathForwardAfterItsAwakeRestoresTimeAndSound() {
		// game.Start has to bring both back to 1 before the play tap.
		Time.timeScale = AudioListener.volume = 0;
		game.Start();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		// The speed is set backwards, so the played line can show that play set it forward again.
		GameObject.Find("camerapath").animation["camerastart"].speed = -1;
		Assert.Contains("played: camerastart clip at speed 1, play sound\n", game.Do("tap play"));
	}

	[Fact]
	public void ATrackLoadsTheSceneNamedFromItsOptionsInOrder() {
		foreach (var r in new[] { false, true })
			foreach (var n in new[] { false, true })
				foreach (var m in new[] { false, true }) {
					reverseselect.reverse = r;
					timeselect.night = n;
					playersselect.multiplayer = m;
					game.Start();
					var screen = game.Do("tap water");
					// The name is the track, then reverse, night and multiplayer in that order;
					// all eight mixes are tried.
					Assert.StartsWith("level water" + (r ? "reverse" : "") + (n ? "night" : "") + (m ? "multiplayer" : "") + "\n", screen);
					Assert.Contains("water sound", screen);
					Assert.Contains("activity indicator", screen);
				}
	}
}
