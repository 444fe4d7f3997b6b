/*
 * Scripts whole game runs through Play with frame counts, taps and screen dumps, then checks the
 * text output for drawn widgets and front-end state switches.
 */
using System.Linq;
using Xunit;
using static Play;

public class StartTests
{
	[Fact]
	public void ScreenTestDrawsItsThreeButtons()
	{
		using (var play = new Play())
		{
			string output = play.Run("screentest", "frames 2", "screen");
			Assert.Contains("Button \"Upper Left\" (0, 0, 100, 20)", output);
			// 380 + 100 = 480 and 300 + 20 = 320, so this button fits a 480 by 320 screen, and
			// Center's (190, 150) matches (480 - 100) / 2 and (320 - 20) / 2.
			Assert.Contains("Button \"Lower Right\" (380, 300, 100, 20)", output);
			Assert.Contains("Button \"Center\" (190, 150, 100, 20)", output);
		}
	}

	[Fact]
	public void GameReachesTheTitleScreen()
	{
		using (var play = new Play())
		{
			string output = play.Run("game", "frames 250", "screen");
			Assert.Contains("Switching frontEndState toTitleScreen", output);
			Assert.Contains("Texture \"frontEndStartButtonTexture\"", output);
		}
	}

	[Fact]
	public void TitleScreenLeadsToTheMainMenuWithSavedProgress()
	{
		using (var play = new Play())
		{
			string output = play.Run("game", ToMainMenu.Concat(new[] { "screen", "tap DP_ui_numplayers1", "frames 5", "screen" }).ToArray());
			Assert.Contains("Switching frontEndState toMainMenu", output);
			Assert.Contains("Texture \"storeButtonTexture\"", output);
		}
	}
}
