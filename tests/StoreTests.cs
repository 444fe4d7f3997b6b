/*
 * Covers the store, news ticker, sharing and Game Center paths. Most tests script a game run
 * through Play and check its output and saved prefs. The purchase test instead builds a FrontEnd
 * in-process, with GAME_DATA_DIR and DPGame.status swapped and put back in finally. The ticker
 * test feeds the game from a loopback listener.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static Play;

public class StoreTests
{
	static readonly string SampleFeed = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/www/ticker.xml");

	[Fact]
	public void StoreAnswersUnpaidGoesBackAndRestoresOnce()
	{
		using (var play = new Play())
		{
			// The editor (fourth item), buy, yes: unpaid, so the failed state; continue, back.
			string output = play.Run("game", ToMainMenu.Concat(new[] { "tap storeButtonTexture", "frames 3",
				"tap 440 80", "tap 240 270", "tap 200 280", "frames 3", "screen", "tap 240 270", "tap 30 290", "frames 2", "screen" }).ToArray());
			// Everything from the last front-end switch on, so the next two checks see only the
			// screen reached by tapping back.
			string back = output.Substring(output.LastIndexOf("Switching frontEndState to"));
			Assert.Contains("[billing] purchase ", output);
			Assert.Contains("Texture \"storeFailedMessageTexture\"", output);
			Assert.StartsWith("Switching frontEndState toMainMenu", back);
			Assert.Contains("Texture \"storeButtonTexture\"", back);
			Assert.Null(play.Pref("EditorUnlocked"));
			Assert.Contains("[billing] restore purchases", output);
			Assert.Equal("1", play.Pref("HasRestoredPurchases"));
			// This is the same Play again, with HasRestoredPurchases already 1, so no second
			// restore may appear.
			Assert.DoesNotContain("[billing] restore purchases", play.Run("game", "frames 5"));
		}
	}

	[Fact]
	public void PurchaseUnlocksOnlyOnTheChangeFromLockedToPurchased()
	{
		// A unique temporary data directory keeps the prefs written here apart from other runs,
		// and the old value is kept for finally.
		string oldDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR"), dir = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N"));
		GameStatus oldStatus = DPGame.status;
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Scene.Reset();
		DPGame.status = new GameStatus { characterStatusArray = new CharacterStatus[7] };
		// All seven characters start locked, so the purchase can be seen flipping one.
		for (int i = 0; i < 7; i++) DPGame.status.characterStatusArray[i] = new CharacterStatus { locked = true };
		var fe = (FrontEnd)new GameObject("FrontEnd").AddComponent(typeof(FrontEnd));
		// Without this subscription, TestPurchaseSucceeded would not reach the front end. Finally
		// removes it so later purchases don't call this object.
		IABAndroidManager.purchaseSucceededEvent += fe.OnAndroidPurchaseSuccessful;
		try
		{
			fe.PopulateFakeAppStoreData();
			// The list is private, so reflection reads it. items[0] gives the character's SD id,
			// and items[3], the fourth item, gives the editor's HD id.
			var items = (UnityScript.Lang.Array)typeof(FrontEnd).GetField("appStoreObjectsArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fe);
			string character = ((asObjectToBuyDescription)items[0])._appStoreIdSD, editor = ((asObjectToBuyDescription)items[3])._appStoreIdHD;
			IABAndroidManager.TestPurchaseSucceeded(character);
			Assert.False(DPGame.status.characterStatusArray[5].locked);
			// Array index 5 maps to the one-based key Character6Locked, and 0 means unlocked.
			Assert.Equal(0, PlayerPrefs.GetInt("Character6Locked", -1));
			PlayerPrefs.DeleteKey("Character6Locked");
			IABAndroidManager.TestPurchaseSucceeded(character); // already unlocked: not saved again
			// The key was deleted and the character is already unlocked, so a missing key shows
			// the repeat purchase wrote nothing.
			Assert.False(PlayerPrefs.HasKey("Character6Locked"));
			IABAndroidManager.TestPurchaseSucceeded(editor);
			Assert.Equal(1, PlayerPrefs.GetInt("EditorUnlocked"));
			Assert.True(DPGame.status.characterStatusArray[6].locked);
		}
		finally
		{
			IABAndroidManager.purchaseSucceededEvent -= fe.OnAndroidPurchaseSuccessful;
			DPGame.status = oldStatus;
			DPGame.gFronEnd = null;
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir);
			Scene.Reset();
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void TickerScrollsTheFeedAndATapOpensItsLink()
	{
		// Port 0 lets the system pick a free port, which is read back below for GAME_WWW_BASE.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// Not awaited, because Serve runs alongside the game run and handles one request.
		_ = Serve(listener, File.ReadAllBytes(SampleFeed));
		try
		{
			using (var play = new Play())
			{
				play.Env["GAME_WWW_BASE"] = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
				string output = play.Run("game", "frames 250", "tap frontEndStartButtonTexture", "frames 250", "screen", "tap 240 12", "frames 1");
				Assert.Contains("Label \"Three new levels are out now... \"", output);
				// Port 8080 differs from the listener's, so this URL is the link from the feed
				// itself.
				Assert.Contains("[open url] http://127.0.0.1:8080/news/new-levels.html", output);
			}
		}
		finally { listener.Stop(); }
	}

	/// <summary>Answers one HTTP request with the body.</summary>
	static async Task Serve(TcpListener listener, byte[] body)
	{
		using (TcpClient client = await listener.AcceptTcpClientAsync())
		using (NetworkStream stream = client.GetStream())
		{
			var reader = new StreamReader(stream);
			// Skips the request line and headers up to the blank line that ends them, or up to the
			// end of the stream.
			while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
			// Content-Length and Connection: close tell the client where the body ends.
			await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
			await stream.WriteAsync(body);
		}
	}

	// The first world's first level, then a basket.
	static readonly string[] BasketOnLevel1 = ToLevel1.Concat(new[] { Shot, "frames 340" }).ToArray();

	[Fact]
	public void ResultsScreenSharesOnTwitterAndFacebook()
	{
		using (var play = new Play())
		{
			// alert Post answers the confirmation dialog, and alert Ok dismisses the success one
			// before Facebook is tapped.
			string output = play.Run("game", BasketOnLevel1.Concat(new[] { "tap twitterButtonTexture", "frames 2", "alert Post", "frames 6",
				"alert Ok", "tap facebookButtonTexture", "frames 5" }).ToArray());
			Assert.Contains("[alert] Twitter | Post your achievement? | [Post] [Cancel]", output);
			Assert.Contains("[twitter] post: #", output);
			Assert.Contains("[alert] Twitter | Post Successful | [Ok]", output);
			Assert.Contains("[facebook] post: ", output);
			Assert.Contains("SET FACEBOOK STATE: OLD=SendingMessage, NEW=Idle", output);
		}
	}

	[Fact]
	public void GameCenterPostsANewHighScoreAndACompletedAchievement()
	{
		using (var play = new Play())
		{
			string output = play.Run("game", BasketOnLevel1);
			// Leaderboard and achievement ids carry the game's prefix before these parts.
			Assert.Matches(@"\[game center\] score " + play.Pref("World1Level1Highscore") + @" on \w+_Basics_Level_01\n", output);
			Assert.Matches(@"\[game center\] achievement \w+_Nothing_But_net 100%", output);
			Assert.Equal("1", play.Pref("World1Level1HighscorePosted"));
			Assert.Equal("1", play.Pref("AchievementGCPosted Nothin' But Net"));
		}
	}
}
