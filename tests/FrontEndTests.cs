/*
 * Drives the game end to end through Play: each test feeds a command script to a fresh host
 * process, then checks the printed draw calls, sounds, alerts and state switches, and the saved
 * preferences read back afterwards. Scripts are built by joining a shared prefix, such as the walk
 * to the main menu or to Basics level 1, with the test's own commands. GameInfoRuleTests instead
 * calls DPGame.LoadGameInfo in this process against preferences written to a temporary folder. It
 * resets DPGame's static fields and the environment afterwards, because they outlive each test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class FrontEndTests
{

	/// <summary>
	/// Prefixes the title-screen wait and the start tap, so every command list given here begins at
	/// the main menu.
	/// </summary>
	static string[] Then(params string[] commands) { return After(ToMainMenu, commands); }

	/// <summary>
	/// Copies first and then commands into one new array, keeping their order and leaving both
	/// inputs unchanged; three prefix commands and two more give a five-element script.
	/// </summary>
	static string[] After(string[] first, string[] commands) { string[] all = new string[first.Length + commands.Length]; first.CopyTo(all, 0); commands.CopyTo(all, first.Length); return all; }

	[Fact]
	public void MainMenuToolbarShowsInfoAndHelpMutesReachesGameCenterAndQuits()
	{
		using (var play = new Play())
		{
			// Mute is switched on before the achievements tap and off before the leaderboards tap,
			// so the two button-press sounds asserted below differ by the muted tag.
			string output = play.Run("game", Then("tap infoButtonTexture", "frames 50", "screen", "frames 100", "screen", "tap backButtonTexture", "frames 1",
				"tap helpButtonTexture", "frames 1", "tap DP_ui_tut_screen_01", "frames 1", "screen", "key Escape", "frames 1", "screen", "key Escape", "frames 1",
				"tap muteOffButtonTexture", "frames 1", "tap achievementsButtonTexture", "tap muteOnButtonTexture", "frames 1", "tap leaderboardsButtonTexture",
				"tap endTurnButtonTexture", "alert Cancel", "key Escape", "alert Quit", "screen"));
			// The info lines scroll up after two seconds.
			Assert.Contains("Label \"Drag back from the ball and let go to shoot.\" (80, 40,", output);
			// The same label at y 40 in the first dump and y 21 in the second, taken 100 frames
			// later, shows it moved up.
			Assert.Contains("Label \"Drag back from the ball and let go to shoot.\" (80, 21,", output);
			// A tap pages forward, Escape pages back.
			Assert.True(output.LastIndexOf("Texture \"DP_ui_tut_screen_01\"") > output.IndexOf("Texture \"DP_ui_tut_screen_02\""));
			// The sound line and the game-center line must be adjacent, joined by the platform
			// newline the host writes.
			Assert.Contains("[sound] buttonPressClip (muted)" + Environment.NewLine + "[game center] achievements screen", output);
			Assert.Contains("[sound] buttonPressClip" + Environment.NewLine + "[game center] leaderboard screen (AllTime)", output);
			Assert.Contains("[alert] pressed [Cancel]", output);
			// TrimEnd drops the trailing newline, so EndsWith can require the quit confirmation
			// and the app quit to be the last things printed.
			Assert.EndsWith("[alert] Quit? | Are you sure you want to quit? | [Quit] [Cancel]" + Environment.NewLine + "[alert] pressed [Quit]" + Environment.NewLine + "[app] quit", output.TrimEnd());
		}
	}

	[Fact]
	public void WorldCarouselAndLevelGridShowLocksBallsPagesAndCustomSlots()
	{
		using (var play = new Play())
		{
			// Preferences appended before Run are what the new process loads: level 1's saved
			// score, World7 unlocked and the editor unlocked.
			play.SetPref("World1Level1Highscore", "10");
			play.SetPref("World7Locked", "0");
			play.SetPref("EditorUnlocked", "1");
			// A leftward drag from x 300 to x 100 in five steps moves the carousel one world on,
			// and the rightward drag moves it back.
			string left = "drag 300 150 100 150 5", right = "drag 100 150 300 150 5";
			string output = play.Run("game", Then("tap DP_ui_numplayers1", "frames 5", "tap DP_ui_location_basics", "frames 5", "screen",
				"tap backButtonTexture", "frames 5", left, "frames 20", left, "frames 20", right, "frames 20", "screen",
				left, "frames 20", left, "frames 20", left, "frames 20", left, "frames 20", left, "frames 20", "tap DP_ui_location_space", "frames 5",
				"tap levelEditButtonTexture", "frames 5", "screen", "tap backButtonTexture", "frames 5", "drag 400 150 100 150 5", "frames 30", "screen",
				"tap levelEditButtonTexture", "frames 5", "tap 93 77", "frames 5"));
			// Basics: level 1 has two of its three balls lit by its saved 10 (targets 5, 10, 20), level 2 is open, level 3 locked.
			Assert.Contains("Texture \"levelButtonLitBallTexture\" (87, 93, 16, 16)", output);
			Assert.Contains("Texture \"levelButtonUnlitBallTexture\" (103, 93, 16, 16)", output);
			Assert.Contains("Texture \"fontTextureArray2\" (159, 64, 18, 22)", output);
			Assert.Contains("Texture \"lockedLevelTexture\" (212, 48, 64, 64)", output);
			// Two drags left and one right centre the second world.
			Assert.Contains("Texture \"DP_ui_location_backyard_locked\" (115, 65, 251, 165)", output);
			// Space's custom slots, 1 to 15.
			Assert.Contains("Texture \"customShotHeaderTexture\"", output);
			Assert.Contains("Texture \"fontTextureArray5\" (388, 198, 18, 22)", output);
			// Space's 17 levels take two pages: a drag shows the second.
			Assert.Contains("Texture \"levelButtonBackgroundTexture\" (-416, 48, 64, 64)", output);
			Assert.Contains("Texture \"currentPageSelectedTexture\" (229, 280, 23, 23)", output);
			// From the second page the custom slots are on screen again: slot 1 opens Space's first custom level (17) in the editor.
			Assert.Contains("Selected level=17" + Environment.NewLine, output);
			Assert.Contains("Switching frontEndState toInGameEditor", output);
		}
	}

	/// <summary>
	/// Reaches Basics level 1: one player, the Basics world, then its first level button, with 20
	/// frames left for the level to load.
	/// </summary>
	static readonly string[] ToBasics1 = Then("tap DP_ui_numplayers1", "frames 5", "tap DP_ui_location_basics", "frames 5", "tap fontTextureArray1", "frames 20");

	static string[] AtBasics1(params string[] commands) { return After(ToBasics1, commands); }

	[Fact]
	public void CharacterAndBallSelectSetsThePlayersTypesAndALockedCharacterLeadsToTheStore()
	{
		using (var play = new Play())
		{
			// The script leaves the select screen before the locked tap, so the object query can
			// confirm that the chosen character spawned in the level.
			string output = play.Run("game", AtBasics1("tap charBallButtonTexture", "frames 5", "tap charButtonTextureArray2", "frames 2", "tap ballButtonTextureArray1", "frames 2", "screen",
				"tap backButtonTexture", "frames 5", "object Character_Milo(Clone)", "tap charBallButtonTexture", "frames 5", "tap charButtonLockedTextureArray5", "frames 2", "screen"));
			// The third character and the second ball are marked, and the level comes back with that character.
			Assert.Contains("Texture \"ballAndCharacterSelectTexture\" (165, 41, 128, 128)", output);
			Assert.Contains("Texture \"ballAndCharacterSelectTexture\" (92, 151, 128, 128)", output);
			Assert.Contains("Character_Milo(Clone) at", output);
			Assert.Contains("Switching frontEndState toStore", output);
			Assert.Contains("Texture \"DP_ui_store_description_panda\"", output);
		}
	}

	[Fact]
	public void CharacterHelpPagesThroughAndTheTutorialShowsOnTheFirstPlayOnly()
	{
		// Built once and run twice, so the second run differs from the first only by the
		// World1Level1Played preference set beforehand.
		string[] helpAndTutorial = AtBasics1("tap charBallButtonTexture", "frames 5", "tap helpButtonTexture", "frames 2",
			"tap 240 160", "tap 240 160", "tap 240 160", "tap 240 160", "tap 240 160", "frames 1", "screen", "key Escape", "frames 1", "screen", "tap 240 160", "tap 240 160", "frames 2", "tap backButtonTexture", "frames 5",
			"tap continueButtonTexture", "frames 2", "screen", "tap 240 160", "frames 2", "screen", "tap 240 160", "frames 2");
		using (var play = new Play())
		{
			string output = play.Run("game", helpAndTutorial);
			Assert.Contains("Texture \"DP_ui_help_screen_rob\"", output);
			// Back on the last page steps back a page.
			Assert.True(output.IndexOf("Texture \"DP_ui_help_screen_panda\"") > output.IndexOf("Texture \"DP_ui_help_screen_rob\""));
			Assert.Contains("FrontEnd.PopFrontEndState(CharacterAndBallSelect)", output);
			Assert.Contains("Texture \"DP_ui_tut_screen_01\"", output);
			Assert.True(output.IndexOf("Switching frontEndState toInGameSinglePlayerPlaying") > output.IndexOf("Texture \"DP_ui_tut_screen_02\""));
			// The first play saves the played flag in the data folder, which is read back after
			// the process has exited.
			Assert.Equal("1", play.Pref("World1Level1Played"));
		}
		using (var play = new Play())
		{
			play.SetPref("World1Level1Played", "1");
			// Without the tutorial, no switch into its state may be printed at all.
			Assert.DoesNotContain("toTutorialState", play.Run("game", helpAndTutorial));
		}
	}

	[Fact]
	public void MusicStingsOnTheTitlePlaysTheMainClipInMenusAndTheWorldsClipInItsLevels()
	{
		using (var play = new Play())
		{
			string output = play.Run("game", AtBasics1("tap levelsButtonTexture", "frames 5"));
			// IndexOf gives -1 for a sound that never plays, so the first assert requires both the
			// sting and a menu clip after it.
			int sting = output.IndexOf("[sound] stingerClip"), world = output.IndexOf("[sound] worldClips0");
			Assert.True(sting >= 0 && output.IndexOf("[sound] mainClip") > sting);
			Assert.True(world > output.IndexOf("Launching levelLevel1"));
			// Searching from the world clip's position finds the menu clip that came back after
			// the level, and it must follow the last switch to level select.
			Assert.True(output.IndexOf("[sound] mainClip", world) > output.LastIndexOf("toLevelSelect"));
		}
	}

	[Fact]
	public void TheRatingPromptShowsOnTheFirstLaunchOnly()
	{
		using (var play = new Play())
		{
			// Both runs share one Play and so one data folder, so the second launch sees what the
			// first one saved and skips the prompt.
			Assert.Contains("[web view] pop-up: please rate this game", play.Run("game", "frames 250"));
			Assert.DoesNotContain("please rate", play.Run("game", "frames 250"));
		}
	}
}

/// <summary>DPGame.LoadGameInfo in this process, from saved preferences in a folder of its own.</summary>
public class GameInfoRuleTests : IDisposable
{
	/// <summary>
	/// A new folder for each test instance, since xUnit constructs the class once per test.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Captured at construction, so Dispose can restore whatever the variable held before, null
	/// included.
	/// </summary>
	readonly string oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");

	void Load(params object[] keysAndScores)
	{
		// Points the game's data folder at this test's own directory before the scene is reset and
		// the preferences are written.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Scene.Reset();
		// Arguments alternate key and score; an odd count, a key that is not a string or a score
		// that is not an int throws.
		for (int i = 0; i < keysAndScores.Length; i += 2) PlayerPrefs.SetInt((string)keysAndScores[i], (int)keysAndScores[i + 1]);
		DPGame.LoadGameInfo();
	}

	public void Dispose()
	{
		// LoadGameInfo fills these static fields, which would otherwise carry over into the next
		// test in this process.
		DPGame.achievementArray = new UnityScript.Lang.Array();
		DPGame.achievementCountStatArray = new UnityScript.Lang.Array();
		DPGame.tickerWWW = null;
		DPGame.waitingForTickerResponse = false;
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir);
		Scene.Reset();
		// The recursive delete also removes the preference files written under the folder.
		Directory.Delete(dir, true);
	}

	[Fact]
	public void AWorldUnlocksWhenThePreviousWorldsLastLevelMeetsItsFirstTarget()
	{
		// Basics 3's first target is 15; Backyard 3's is 15 too.
		Load("World1Level3Highscore", 15, "World2Level3Highscore", 14);
		Assert.False(DPGame.status.worldStatusArray[1].locked);
		Assert.False(DPGame.status.worldStatusArray[1].levelStatusArray[0].locked);
		// The default of 1 makes a missing key fail, so the unlock must have been saved as 0 and
		// not only set in memory.
		Assert.Equal(0, PlayerPrefs.GetInt("World2Locked", 1));
		Assert.True(DPGame.status.worldStatusArray[2].locked);
	}

	[Fact]
	public void ALevelUnlocksFromItsPredecessorsScoreWithoutChaining()
	{
		// Basics 1's first target is 5: Basics 2 opens, Basics 3 waits for Basics 2's own score.
		Load("World1Level1Highscore", 5);
		Assert.False(DPGame.status.worldStatusArray[0].levelStatusArray[1].locked);
		Assert.Equal(0, PlayerPrefs.GetInt("World1Level2Locked", 1));
		Assert.True(DPGame.status.worldStatusArray[0].levelStatusArray[2].locked);
	}

	[Fact]
	public void AWorldIsCompleteWhenEveryRegularLevelMeetsItsThirdTarget()
	{
		// Third targets 20, 40, 60; custom slots don't count.
		Load("World1Level1Highscore", 20, "World1Level2Highscore", 40, "World1Level3Highscore", 60,
			"World2Level1Highscore", 20, "World2Level2Highscore", 40, "World2Level3Highscore", 59);
		Assert.True(DPGame.status.worldStatusArray[0].completed);
		Assert.False(DPGame.status.worldStatusArray[1].completed);
		// Raising the last score to its third target in memory and recomputing shows that the 59
		// alone kept the second world incomplete.
		DPGame.status.worldStatusArray[1].levelStatusArray[2].highScore = 60;
		Assert.True(DPGame.CalculateWorldCompletion(1));
	}
}
