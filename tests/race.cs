/*
 * Tests a single-player race on the tofu and water tracks: the clock, the tofu and water gauges,
 * the end of a run, the car's smoke and wheels, and retry and menu. Each test starts from the menu
 * with every option off and taps the track. The commands then set the car's velocity and contacts
 * and wait in frames of 0.01 s, and the screen text is checked.
 */
using UnityEngine;
using Xunit;

public class race {
	static void Start(string track) {
		reverseselect.reverse = timeselect.night = playersselect.multiplayer = false;
		game.Start();
		game.Do("tap " + track);
	}

	[Fact]
	public void TheClockRunsOnceTheCarEntersTheStart() {
		Start("tofu");
		Assert.Contains("time: Time: 0.00\n", game.Do("wait 0.5"));
		game.Do("enter start");
		Assert.Contains("time: Time: 1.00\n", game.Do("wait 1"));
	}

	[Fact]
	public void TheClockIgnoresAnObjectNotTaggedPlayer() {
		Start("tofu");
		// The sprinter's collider, which isn't tagged Player, is sent into the start directly,
		// since the enter command always sends the car.
		GameObject.Find("start").SendMessage("OnTriggerEnter", GameObject.Find("sprinter").GetComponent<Collider>());
		Assert.Contains("time: Time: 0.00\n", game.Do("wait 0.5"));
	}

	[Fact]
	public void TouchingTheSprinterShakesTheTofuUntilTheRunEndsAtOneTenth() {
		Start("tofu");
		game.Do("hit sprinter");
		// Nine frames of contact give nine vibrations and the gauge at tofu5, with the run still
		// going; two more frames end it at a penalty of 0.11, and menu and retry are shown.
		var screen = game.Do("wait 0.09");
		Assert.Contains("tofuhealth [tofu5]", screen);
		Assert.Contains("played: vibration x9\n", screen);
		Assert.DoesNotContain("retry", screen);
		screen = game.Do("wait 0.02");
		Assert.Contains("menu [menu]\nretry [retry]\ntofuhealth [tofu6]\n", screen);
		Assert.Contains("penalty: Penalty: 0.11\ngo False", screen);
	}

	[Theory]
	[InlineData(0, "tofu")]
	[InlineData(0.02, "tofu1")]
	[InlineData(0.04, "tofu2")]
	[InlineData(0.06, "tofu3")]
	[InlineData(0.075, "tofu4")]
	[InlineData(0.09, "tofu5")]
	public void TheTofuGaugeStepsAtItsThresholds(float penalty, string texture) {
		Start("tofu");
		// The penalty is set directly on the static field, and one frame shows the texture for it.
		penaltytimer.penaltyTimer = penalty;
		Assert.Contains("tofuhealth [" + texture + "]", game.Do("wait 0.01"));
	}

	[Fact]
	public void PenaltyTimeStopsWhenTheContactEnds() {
		Start("tofu");
		game.Do("hit sprinter");
		game.Do("wait 0.05");
		game.Do("leave sprinter");
		var screen = game.Do("wait 0.5");
		// Five frames of contact give 0.05, and after the leave the penalty stays there and there
		// is no more vibration.
		Assert.Contains("Penalty: 0.05\n", screen);
		Assert.DoesNotContain("vibration", screen);
	}

	[Theory]
	[InlineData("tofu")]
	[InlineData("water")]
	public void ContactWithAnythingButTheSprinterCostsNothing(string track) {
		Start(track);
		game.Do("hit start");
		Assert.DoesNotContain("vibration", game.Do("wait 0.2"));
		Assert.True(carcontrol.go);
	}

	[Fact]
	public void TheWaterCupFollowsTheSlideAndAContactSpillsIt() {
		Start("water");
		// A side speed of 10 with forward 5 sets the gauge at water2 before any contact.
		game.Do("speed 10 0 5");
		Assert.Contains("waterhealth [water2]", game.Do("wait 0.05"));
		game.Do("hit sprinter");
		Assert.Contains("menu [menu]\nretry [retry]\nwaterspill [waterspill]\nwaterhealth [waterspilled]\n", game.Do("wait 0.02"));
		Assert.False(carcontrol.go);
	}

	[Theory]
	[InlineData("-17", "water_4")]
	[InlineData("-14", "water_3")]
	[InlineData("-10", "water_2")]
	[InlineData("-5", "water_1")]
	[InlineData("0", "water")]
	[InlineData("5", "water1")]
	[InlineData("14", "water3")]
	public void TheWaterGaugeShowsTheRangeOfTheSideSpeed(string side, string texture) {
		Start("water");
		// The x velocity is the side speed: negative values pick the underscore textures and
		// positive ones the plain numbered textures.
		game.Do("speed " + side + " 0 5");
		Assert.Contains("waterhealth [" + texture + "]", game.Do("wait 0.02"));
	}

	[Theory]
	[InlineData("", "water4")]
	[InlineData("-", "water_4")]
	public void SlidingAt18Point6EitherWaySpillsTheCup(string sign, string brim) {
		Start("water");
		// At 17 and then 18.5 the cup sits at its brim texture without spilling; 18.6 spills it
		// and stops the car.
		game.Do("speed " + sign + "17 0 5");
		game.Do("wait 0.02");
		game.Do("speed " + sign + "18.5 0 5");
		var screen = game.Do("wait 0.02");
		Assert.Contains("waterhealth [" + brim + "]", screen);
		Assert.DoesNotContain("waterspill", screen);
		game.Do("speed " + sign + "18.6 0 5");
		Assert.Contains("waterspill [waterspill]\nwaterhealth [" + brim + "]\n", game.Do("wait 0.01"));
		Assert.False(carcontrol.go);
	}

	[Fact]
	public void SlidingSmokesAndTheWheelsSteerAndSpin() {
		Start("tofu");
		game.Do("speed 6 0 30");
		// A slide of 6 at forward 30 sets off smoke and the skid at pitch 2.04. After these two
		// frames the front wheel is steered to 18 and the rear wheel has turned 60 about x.
		Assert.Contains("smoke on, skid on at pitch 2.04", game.Do("wait 0.02"));
		Assert.Equal(18, GameObject.Find("FLWheel").transform.localRotation.eulerAngles.y);
		Assert.Equal(60, GameObject.Find("RRWheel").transform.localRotation.eulerAngles.x);
		game.Do("speed 5 0 30");
		Assert.Contains("smoke off, skid off", game.Do("wait 0.01"));
	}

	[Theory]
	[InlineData("-6 0 3", "smoke on, skid on at pitch 0.80")]
	[InlineData("5 0 3", "smoke off, skid off at pitch 0.80")]
	[InlineData("6 0 2", "smoke off, skid off at pitch 0.80")]
	[InlineData("0 0 90", "smoke off, skid off at pitch 4.00")]
	public void SmokeNeedsASlideBeyond5AndForward3AndThePitchIsClamped(string velocity, string expected) {
		Start("tofu");
		game.Do("speed " + velocity);
		Assert.Contains(expected, game.Do("wait 0.01"));
	}

	[Fact]
	public void AfterARunEndsRetryRacesAgainAndMenuGoesBack() {
		Start("tofu");
		game.Do("enter start");
		game.Do("wait 0.5");
		// Retry is hidden while the run goes on, so this tap only adds one frame: the clock moves
		// from 0.50 to 0.51.
		Assert.Contains("Time: 0.51", game.Do("tap retry"));
		game.Do("hit sprinter");
		game.Do("wait 0.11");
		var screen = game.Do("tap retry");
		// Once the run has ended, retry reloads tofu with the clock at zero, and carcontrol's
		// Awake sets go again.
		Assert.StartsWith("level tofu\ntofuhealth [tofu]\ntime: Time: 0.00\n", screen);
		Assert.True(carcontrol.go);
		game.Do("hit sprinter");
		game.Do("wait 0.11");
		Assert.StartsWith("level menu\n", game.Do("tap menu"));
	}
}
