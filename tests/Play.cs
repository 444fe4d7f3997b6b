using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host as a player would: a fresh program with its own data folder, fed commands,
/// printing what the game shows. Each run is a new process, so the game's static state starts anew.
/// </summary>
public sealed class Play : IDisposable
{
	public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public string Output = "";
	/// <summary>Environment settings for the runs, beside GAME_DATA_DIR (e.g. GAME_WWW_BASE).</summary>
	public readonly Dictionary<string, string> Env = new Dictionary<string, string>();

	public static readonly string[] ToMainMenu = { "frames 250", "tap frontEndStartButtonTexture", "frames 5" };
	// Single player, the first world, its first level, then the start screen's and the tutorial's continue.
	public static readonly string[] ToLevel1 = ToMainMenu.Concat(new[] { "tap DP_ui_numplayers1", "frames 30", "tap DP_ui_location_basics", "frames 30",
		"tap 93 77", "frames 30", "tap continueButtonTexture", "frames 5", "tap continueButtonTexture", "frames 5", "tap continueButtonTexture", "frames 5" }).ToArray();
	// From the ball, pulled down and right: the ball flies through the bonus trigger into the basket.
	public const string Shot = "drag 406 201 448 255";
	public const string Miss = "drag 406 201 425 215";

	public static int Count(string text, string part) { return text.Split(part).Length - 1; }
	/// <summary>The text from the last place that part stands.</summary>
	public static string Last(string text, string part) { return text.Substring(text.LastIndexOf(part)); }

	public Play() { Directory.CreateDirectory(DataDir); }

	public string Run(string mode, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" " + mode)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
		};
		start.Environment["GAME_DATA_DIR"] = DataDir;
		foreach (var e in Env) start.Environment[e.Key] = e.Value;
		using (Process p = Process.Start(start))
		{
			var err = p.StandardError.ReadToEndAsync();
			var output = p.StandardOutput.ReadToEndAsync();
			foreach (string c in commands) p.StandardInput.WriteLine(c);
			p.StandardInput.Close();
			Assert.True(p.WaitForExit(120000), "the host did not stop");
			Output = output.Result + err.Result;
		}
		return Output;
	}

	/// <summary>The saved preferences, as the game left them.</summary>
	public string Pref(string key)
	{
		string file = Path.Combine(DataDir, "prefs");
		if (!File.Exists(file)) return null;
		string line = File.ReadAllLines(file).FirstOrDefault(l => l.StartsWith(key + "\t"));
		return line == null ? null : line.Substring(key.Length + 1);
	}

	public void SetPref(string key, string value) { File.AppendAllText(Path.Combine(DataDir, "prefs"), key + "\t" + value + "\n"); }

	public void Dispose() { try { Directory.Delete(DataDir, true); } catch (IOException) { } }
}
