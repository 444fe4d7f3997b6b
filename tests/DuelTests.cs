/*
 * Plays scripted sessions of the game through Play and checks its printed output. Each test builds
 * commands (taps on textures or screen points, drags, frame waits and dumps), runs them in the
 * "game" scene, and looks for state switches, sounds, drawn textures and peer messages.
 * PassAndPlay and Turn build the shared openings and turns.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Play;

/// <summary>
/// Instant replay, the local two-player games and online play, driven through the host.
/// </summary>
public class DuelTests
{
	// Off the basket's left rim and in.
	const string RimShot = "drag 406 201 450 258";
	// Pass and play, a game, then the first world's first level.
	static string[] PassAndPlay(string game) { return ToMainMenu.Concat(new[] { "tap DP_ui_numplayers2", "frames 5", "tap DP_ui_pass&play", "frames 5",
		"tap " + game, "frames 5", "tap DP_ui_location_basics", "frames 5", "tap fontTextureArray1", "frames 30" }).ToArray(); }
	/// <summary>
	/// One turn: continue, the given drag, then 300 frames so the shot has played out before the
	/// next command.
	/// </summary>
	static string[] Turn(string drag) { return new[] { "tap continueButtonTexture", "frames 10", drag, "frames 300" }; }

	[Fact]
	public void InstantReplayPlaysTheShotBackAndSavesIt()
	{
		using (var play = new Play())
		{
			play.SetPref("World1Level1Played", "1");
			// After the rim shot, two continue taps reach the replay button. The two BasketBall
			// queries come 20 frames apart, and the last 400 frames let the replay end before the
			// final dump.
			string output = play.Run("game", ToMainMenu.Concat(new[] { "tap DP_ui_numplayers1", "frames 30", "tap DP_ui_location_basics", "frames 30",
				"tap 93 77", "frames 30", "tap continueButtonTexture", "frames 5", RimShot, "frames 400", "tap continueButtonTexture", "frames 2",
				"tap continueButtonTexture", "frames 2", "tap replayButtonTexture", "frames 20", "object BasketBall", "frames 20",
				"object BasketBall", "screen", "frames 400", "screen" }).ToArray());
			// Only the two object commands print these lines, so at holds the ball's position at
			// each query; a difference shows that the replay moves the ball.
			string[] at = output.Split('\n').Where(l => l.StartsWith("BasketBall at")).ToArray();
			Assert.NotEqual(at[0], at[1]);
			Assert.Contains("replayActiveTexture", output);
			string replay = Last(output, "Switching frontEndState toInGameInstantReplay");
			// The rim's hit sound, recorded as Sound, plays again as the replay's NS_COLLISIONAUDIO.
			Assert.Contains("[sound] randomClips0", replay);
			Assert.Contains("Switching frontEndState toInGameSinglePlayerStart", replay);
		}
	}

	[Fact]
	public void BattleAlternatesTurnsAndShowsTheWinner()
	{
		using (var play = new Play())
		{
			play.SetPref("World1Level1Played", "1");
			var commands = new List<string>(PassAndPlay("multiplayerBattleButtonTexture"));
			// Three rounds, each a made Shot by player 1 and a Miss by player 2.
			for (int round = 0; round < 3; round++) { commands.AddRange(Turn(Shot)); commands.AddRange(Turn(Miss)); }
			commands.Add("screen");
			string board = Last(play.Run("game", commands.ToArray()), "backgroundPanelTexture");
			Assert.Contains("player1WinsTexture", board);
			// Player 1's three baskets of 150: 450.
			Assert.Contains("Texture \"fontTextureArray4\" (295, 65, 18, 22)", board);
			Assert.Contains("Texture \"fontTextureArray0\" (325, 125, 18, 22)", board);
		}
	}

	[Fact]
	public void HorseCopierMissesTakeLettersUntilFourEndTheGame()
	{
		using (var play = new Play())
		{
			play.SetPref("World1Level1Played", "1");
			var commands = new List<string>(PassAndPlay("multiplayerHorseButtonTexture"));
			// Player 2 watches player 1's shot and repeats it: no letter, and player 1 shoots anything again.
			commands.AddRange(Turn(Shot));
			// Player 2 taps replay first, then repeats the same Shot in the next Turn.
			commands.AddRange(new[] { "tap replayButtonTexture", "frames 400" });
			commands.AddRange(Turn(Shot));
			commands.Add("screen");
			// Four times: player 1 sets a Shot, the screen is dumped before the replay tap, and
			// player 2 misses three times, 300 frames apart. Each pass should cost one letter.
			for (int letter = 0; letter < 4; letter++)
			{
				commands.AddRange(Turn(Shot));
				// The copier must watch the shot first.
				commands.AddRange(new[] { "screen", "tap replayButtonTexture", "frames 400" });
				commands.AddRange(Turn(Miss));
				commands.AddRange(new[] { Miss, "frames 300", Miss, "frames 300" });
			}
			commands.Add("screen");
			string output = play.Run("game", commands.ToArray());
			// Index 4 takes the text between the fourth and fifth switches into the horse start
			// state, or up to the end if there is no fifth; with fewer than four switches the
			// indexing throws.
			string copied = output.Split("Switching frontEndState toInGameMultiplayerHorseStart")[4];
			Assert.Contains("makeAnyShotTexture", copied);
			Assert.Contains("Texture \"fontTextureArray16\" (263, 124, 18, 22)", copied);
			Assert.DoesNotContain("Exception", output);
			Assert.Contains("copyPlayer1ShotTexture", output);
			// From the first copy prompt to the next panel drawn, no continue button may show; the
			// dump taken before the replay tap holds that stretch.
			Assert.DoesNotContain("continueButtonTexture", output.Substring(output.IndexOf("copyPlayer1ShotTexture")).Split("Texture \"backgroundPanelTexture\"")[0]);
			Assert.Contains("player1WinsTexture", Last(output, "backgroundPanelTexture"));
		}
	}

	[Fact]
	public void OnlineBattleSendsTurnResultsAndTakesThePeersOnTheScoreboard()
	{
		using (var play = new Play())
		{
			// Online route: two players, online, the match command and a handshake from the peer,
			// then a local Shot. The peer then reports its shot airborne and ends its turn with a
			// ShotResults of 300.
			string output = play.Run("game", ToMainMenu.Concat(new[] { "tap DP_ui_numplayers2", "frames 5", "tap DP_ui_online", "frames 5",
				"match", "frames 5", "peer OnlineHandleHandShakeMessage 0", "frames 30" }).Concat(Turn(Shot)).Concat(new[] {
				"peer OnlineHandleShotStateUpdateMessage Airborne", "frames 5",
				"peer OnlineHandleEndTurnMessage <ShotResults><shotMade>true</shotMade><totalScore>300</totalScore><characterType>1</characterType><ballType>0</ballType></ShotResults>",
				"frames 5", "screen" }).ToArray());
			Assert.Contains("[peer out] FrontEnd.OnlineHandleHandShakeMessage(", output);
			Assert.Contains("[peer out] FrontEnd.OnlineHandleLoadLevelMessage(", output);
			// The local turn's results go out as XML with the xsi and xsd namespace declarations
			// that .NET's XmlSerializer writes by default, carrying the 150 scored by Shot.
			Assert.Contains("<ShotResults xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><shotMade>true</shotMade><totalScore>150</totalScore>", output);
			string board = Last(output, "backgroundPanelTexture");
			// The remote player's 300 shows beside the local 150.
			Assert.Contains("Texture \"fontTextureArray3\" (295, 125, 18, 22)", board);
			Assert.Contains("Texture \"fontTextureArray1\" (295, 65, 18, 22)", board);
			Assert.Contains("player1ShotTexture", board);
		}
	}
}
