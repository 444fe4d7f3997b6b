/*
 * Tests play itself in two ways. The first group runs the host through Play, starting from shared
 * scripts that reach a level, and reads ball positions, HUD draws, shot counters and saved scores
 * from the output. The rest call ScoreKeeper and the game components directly in this process. The
 * constructor resets the scene and the scorer before each of these tests, and Dispose returns the
 * scorer to test mode, so static scoring state does not carry between them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PlayTests : IDisposable
{
	// The second world's first level (open), where a twin stands on a ledge over the wall: Shot throws him the ball, TwinShot scores from his hand.
	static readonly string[] ToTwinLevel = ToLevel1.Take(5).Concat(new[] { "drag 300 150 100 150 5", "frames 20", "tap DP_ui_location_backyard", "frames 30",
		"tap 93 77", "frames 30", "tap continueButtonTexture", "frames 5" }).ToArray();
	/// <summary>
	/// This pull is only made after Shot has been caught, so it starts from the twin's hand.
	/// </summary>
	const string TwinShot = "drag 226 96 251 121";

	/// <summary>
	/// Cuts from the first occurrence of from up to the first occurrence of to after it; if either
	/// is missing, Substring throws and the test fails.
	/// </summary>
	static string Between(string text, string from, string to) { string rest = text.Substring(text.IndexOf(from)); return rest.Substring(0, rest.IndexOf(to)); }

	[Fact]
	public void AMissUsesABallThenABasketScoresAndUnlocksTheNextLevel()
	{
		using (var play = new Play())
		{
			// The Miss spends a ball and 100 frames let it settle before Shot; the later 250
			// frames reach the results panel before continue.
			string output = play.Run("game", ToLevel1.Concat(new[] { Miss, "frames 100", "screen", Shot, "frames 90", "screen",
				"frames 250", "tap continueButtonTexture", "frames 2", "screen" }).ToArray());
			// Between the remaining-shots log and the next shot's start, exactly one spent ball
			// shows on the HUD.
			Assert.Equal(1, Count(Between(output, "ShotsRemaining = 2", "SHOT STARTED"), "ballUnlitTexture"));
			// In flight the HUD shows the bonus trigger's and the basket's 150.
			Assert.Contains("Texture \"fontTextureArray1\" (426, 5, 18, 22)", output);
			Assert.Contains("Texture \"fontTextureArray5\" (441, 5, 18, 22)", output);
			// Last keeps only the text from the final results panel on, so the star count ignores
			// earlier screens.
			string results = Last(output, "backgroundPanelTexture");
			Assert.Contains("startScreenScoreTexture", results);
			Assert.Equal(3, Count(results, "startScreenLitStarTexture"));
			Assert.Equal("650", play.Pref("World1Level1Highscore"));
			Assert.Equal("0", play.Pref("World1Level2Locked"));
			Assert.Equal("1", play.Pref("Achievement Quick Draw"));
		}
	}

	[Fact]
	public void ZoomedInTheBonusTriggersFloatingScoreStaysInPlaceWhileTheCameraFollowsTheBall()
	{
		using (var play = new Play())
		{
			// The wheel zooms in, so the camera follows the ball; the same pull at twice the pixels flies through the bonus trigger.
			string output = play.Run("game", ToLevel1.Concat(new[] { "wheel 1", "frames 50", "drag 332 160 416 268", "frames 40", "screen", "frames 30", "screen" }).ToArray());
			// The "+50" only rises and grows where it appeared.
			Assert.Contains("Texture \"fontTextureArray10\" (146, 98, 11, 13)", output);
			// In the second dump, 30 frames after the first, the same digit sits 27 pixels higher
			// (98 to 71) and is drawn larger.
			Assert.Contains("Texture \"fontTextureArray10\" (138, 71, 17, 21)", output);
		}
	}

	[Fact]
	public void TheTwinCatchesTheThrowHoldsTheBallAndHisPullScores()
	{
		using (var play = new Play())
		{
			// World2 must be unlocked in the preferences first, since ToTwinLevel taps the
			// Backyard world.
			play.SetPref("World2Locked", "0");
			string output = play.Run("game", ToTwinLevel.Concat(new[] { "object Character_Rowan(Clone)", Shot, "frames 60", "object BasketBall", "screen", TwinShot, "frames 300" }).ToArray());
			// Both twins show their sprite sheet's first frame (128 by 192 pixels) from the start.
			Assert.Equal(2, Count(Between(output, "Character_Rowan(Clone) at", "SHOT STARTED"), "scale (1.05, 1.58, 1.00)"));
			// The twin stands on his spawn at the characters' depth; in the twin's hand, the shot given back (three balls) and his 500 on the HUD.
			string caught = Between(output, "BasketBall at", "SHOT STARTED");
			Assert.Contains("Character_Rowan(Clone) at (0.00, 2.00, 0.10)", output);
			Assert.StartsWith("BasketBall at (-0.47, 2.16", caught);
			Assert.Equal(3, Count(caught, "ballLitTexture"));
			Assert.Contains("twinBonusTexture", caught);
			Assert.Contains("Texture \"fontTextureArray5\" (426, 5, 18, 22)", caught);
			Assert.Equal("1", play.Pref("World2Level1ShotsMade"));
			Assert.Equal("1600", play.Pref("World2Level1Highscore"));
		}
	}

	[Fact]
	public void PauseStopsTimeUntilResumedAndRetryAndRestartResetTheShot()
	{
		using (var play = new Play())
		{
			string output = play.Run("game", ToLevel1.Concat(new[] { Shot, "frames 10", "tap pauseButtonTexture", "object BasketBall",
				"frames 50", "object BasketBall", "tap 240 100", "frames 5", "object BasketBall", "key Escape", "screen",
				"tap retryButtonTexture", "frames 2", "object BasketBall", "screen", "tap pauseButtonTexture", "frames 1", "tap restartButtonTexture", "frames 5", "screen" }).ToArray());
			// Splits on newline and keeps each BasketBall line in order: while paused, after 50
			// paused frames, after resuming, and after retry.
			string[] at = output.Split('\n').Where(l => l.StartsWith("BasketBall at")).ToArray();
			// Equal positions across 50 paused frames show that time stopped.
			Assert.Equal(at[0], at[1]);
			Assert.NotEqual(at[1], at[2]);
			Assert.Equal(3, Count(output, "Switching frontEndState toInGamePaused"));
			Assert.Contains("retryButtonTexture", output);
			Assert.StartsWith("BasketBall at (5.53, -1.34", at[3]);
			// Only Shot was taken before the relaunch, so one ball shows as spent.
			Assert.Equal(1, Count(Between(output, "ShotsRemaining = 2", "RelaunchLevel()"), "ballUnlitTexture"));
			Assert.Contains("RelaunchLevel()", output);
			// After RelaunchLevel, all three balls are lit again.
			Assert.Equal(3, Count(Last(output, "RelaunchLevel()"), "ballLitTexture"));
		}
	}

	[Fact]
	public void TheBowlingBallLeavesTheBouncerWithTheBowlingBallsPush()
	{
		using (var play = new Play())
		{
			// Opens Basics level 2, so that its button in the grid can be tapped.
			play.SetPref("World1Level2Locked", "0");
			// Take(7) stops ToLevel1 at the Basics level grid, before its level 1 tap.
			string output = play.Run("game", ToLevel1.Take(7).Concat(new[] { "tap fontTextureArray2", "frames 20", "tap charBallButtonTexture", "frames 5",
				"tap ballButtonTextureArray1", "frames 2", "tap backButtonTexture", "frames 5", "tap continueButtonTexture", "frames 5",
				"drag 406 201 440 225", "frames 85", "object BasketBall" }).ToArray());
			// Off level 2's bouncer the bowling ball (scale 0.5) rises to -3.05; the beach ball's push leaves it at -3.79.
			Assert.Contains("BasketBall at (-1.47, -3.05, 0.00) rotation 118.5 scale (0.50, 0.50, 0.50)", output);
		}
	}

	// In-process rules: the scorer's and the scene's static state are reset around each test.
	public PlayTests() { Scene.Reset(); DPGame.currentLevelInfo = null; ScoreKeeper.StartGame(GameModeEnum.SinglePlayer); ScoreKeeper.ResetLastUsedColliderId(); }
	/// <summary>
	/// Returns the scorer to test mode and clears the scene objects these tests created.
	/// </summary>
	public void Dispose() { ScoreKeeper.StartGame(GameModeEnum.Test); Scene.Reset(); }

	static T Add<T>(Action<T> set) where T : Component
	{
		// The object takes the type's name, and the component is created through the non-generic
		// AddComponent.
		T c = (T)new GameObject(typeof(T).Name).AddComponent(typeof(T));
		set(c);
		// Start is sent only after set has run, so the component initialises with the test's field
		// values; DontRequireReceiver lets types without a Start method pass.
		c.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
		return c;
	}

	[Fact]
	public void BarriersScoreOnceEachAndAMultiplierRaisesTheWholeShot()
	{
		Barrier barrier = Add<Barrier>(b => b.addScore = 25);
		ScoreKeeper.OnShotStarted();
		ScoreKeeper.ScoreBarrierCollision(barrier, Vector3.zero);
		// The same barrier hit twice counts once, so the total stays 25.
		ScoreKeeper.ScoreBarrierCollision(barrier, Vector3.zero);
		Assert.Equal(25, ScoreKeeper.shotTotal);
		ScoreKeeper.ScoreBonusTrigger(Add<BonusTrigger>(t => t.addScore = 75), Vector3.zero);
		ScoreKeeper.ScoreBonusTrigger(Add<BonusTrigger>(t => t.multiplyScore = 0.5f), Vector3.zero);
		// The multiplier raises the running total by half: (25 + 75) × 1.5 = 150.
		Assert.Equal(150, ScoreKeeper.shotTotal);
		ScoreKeeper.ScoreBarrierCollision(Add<Barrier>(b => b.addScore = 10), Vector3.zero);
		// Later points are raised too: the 10-point barrier adds 15, giving 165.
		Assert.Equal(165, ScoreKeeper.shotTotal);
		// The fourth floating score holds that barrier's raised 15.
		Assert.Equal(15f, ((FloatingScore)ScoreKeeper.floatingScoreArray[3]).score);
		// Barrier hits rule out a nothing-but-net shot.
		Assert.False(ScoreKeeper.IsNothingButNet());
	}

	[Fact]
	public void InAirTimeEarnsOneTierAndOnlyDuringAShot()
	{
		// Before OnShotStarted, even 4 seconds in the air adds nothing.
		ScoreKeeper.ScoreInAirBonus(4f, Vector3.zero);
		Assert.Equal(0, ScoreKeeper.score);
		ScoreKeeper.OnShotStarted();
		foreach (float time in new[] { 3.3f, 3f, 2.5f, 2f }) ScoreKeeper.ScoreInAirBonus(time, Vector3.zero);
		// Four calls produce only three amounts, summing to 975, and the counter records three
		// awards.
		Assert.Equal(425 + 325 + 225, ScoreKeeper.score);
		Assert.Equal(3, ScoreKeeper.airBonusCounter);
	}

	[Fact]
	public void ABasketAfterThreeBarriersEndsTheShotWithTheirScore()
	{
		ScoreKeeper.OnShotStarted();
		for (int i = 0; i < 3; i++) ScoreKeeper.ScoreBarrierCollision(Add<Barrier>(b => b.addScore = 25), Vector3.zero);
		Basket basket = Add<Basket>(b => b.addScore = 100);
		ScoreKeeper.ScoreBasket(basket);
		// The second ScoreBasket comes after the shot has ended and adds nothing, so the total is
		// 3 × 25 + 100 = 175.
		ScoreKeeper.ScoreBasket(basket);
		Assert.Equal(175, ScoreKeeper.shotTotal);
		Assert.True(ScoreKeeper.madeBasket);
		Assert.False(ScoreKeeper.shotInProgress);
		Assert.Equal(2f, ScoreKeeper.greatShotTimer);
		// One shot of the three spent leaves 2.
		Assert.Equal(2, ScoreKeeper.shotsRemaining);
	}

	[Fact]
	public void AShotIsOverOnlyOnceTheBallSettles()
	{
		GameObject floor = new GameObject("Floor");
		floor.AddComponent(typeof(BoxCollider));
		floor.transform.localScale = new Vector3(20, 1, 1);
		GameObject ball = new GameObject("BasketBall");
		ball.AddComponent(typeof(Rigidbody));
		((SphereCollider)ball.AddComponent(typeof(SphereCollider))).radius = 0.25f;
		Basketball basketball = (Basketball)ball.AddComponent(typeof(Basketball));
		basketball.xThreshold = basketball.yThreshold = 0.1f;
		ball.transform.position = new Vector3(0, 3, 0);
		ball.rigidbody.velocity = new Vector3(4, 0, 0);
		// OnTrajectoryEnd is called while the ball is still 3 units up and moving sideways, so the
		// idle timer must not run yet.
		basketball.OnTrajectoryEnd();
		float idleInFlight = 0;
		// Keeps the largest idle timer seen over 25 frames, which must stay 0 while the ball is
		// moving.
		for (int i = 0; i < 25; i++) { Scene.Frame(); idleInFlight = Mathf.Max(idleInFlight, basketball.GetIdleTimer()); }
		Assert.Equal(0f, idleInFlight);
		// Runs at most 100 more frames, stopping as soon as the idle timer passes 0.2 seconds.
		for (int i = 0; i < 100 && basketball.GetIdleTimer() <= 0.2f; i++) Scene.Frame();
		Assert.True(basketball.GetIdleTimer() > 0.2f);
		// The range bounds how long the ball flew and bounced before it settled.
		Assert.InRange(basketball.GetShotTimer(), 0.8f, 2.6f);
	}
}
