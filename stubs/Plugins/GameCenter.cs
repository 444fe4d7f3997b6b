// Stand-in for the Game Center plug-in (GameCenterBinding, GameCenterManager): always available; reports print and succeed.
using System;

public enum GameCenterLeaderboardTimeScope
{
	Today,
	Week,
	AllTime
}

public static class GameCenterBinding
{
	static bool authenticated;

	public static bool isGameCenterAvailable()
	{
		return true;
	}

	/// <summary>False until <see cref="authenticateLocalPlayer"/> has been called.</summary>
	public static bool isPlayerAuthenticated()
	{
		return authenticated;
	}

	/// <summary>Signs the local player in at once.</summary>
	public static void authenticateLocalPlayer()
	{
		if (!authenticated)
			Console.WriteLine("[game center] local player signed in");
		authenticated = true;
	}

	/// <summary>
	/// Prints the score. On the next frame: reportScoreFinished, or reportScoreFailed when nobody
	/// is signed in.
	/// </summary>
	public static void reportScore(int score, string leaderboardId)
	{
		Console.WriteLine("[game center] score " + score + " on " + leaderboardId);
		PluginQueue.Later(() =>
		{
			if (authenticated)
				GameCenterManager.RaiseReportScoreFinished();
			else
				GameCenterManager.RaiseReportScoreFailed("not signed in");
		});
	}

	/// <summary>
	/// Prints the achievement. On the next frame: reportAchievementFinished, or
	/// reportAchievementFailed when nobody is signed in.
	/// </summary>
	public static void reportAchievement(string achievementId, float percentComplete)
	{
		Console.WriteLine("[game center] achievement " + achievementId + " " + percentComplete + "%");
		PluginQueue.Later(() =>
		{
			if (authenticated)
				GameCenterManager.RaiseReportAchievementFinished();
			else
				GameCenterManager.RaiseReportAchievementFailed("not signed in");
		});
	}

	public static void showAchievements()
	{
		Console.WriteLine("[game center] achievements screen");
	}

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
	{
		Console.WriteLine("[game center] leaderboard screen (" + timeScope + ")");
	}
}

/// <summary>
/// In the engine this component sits on a prefab and receives the native callbacks; here the
/// binding raises its static events itself, so the component does nothing.
/// </summary>
public class GameCenterManager : UnityEngine.MonoBehaviour
{
	/// <summary>Raised with an error text.</summary>
	public static event Action<string> reportScoreFailed;
	public static event Action reportScoreFinished;
	/// <summary>Raised with an error text.</summary>
	public static event Action<string> reportAchievementFailed;
	public static event Action reportAchievementFinished;

	internal static void RaiseReportScoreFinished()
	{
		reportScoreFinished?.Invoke();
	}

	internal static void RaiseReportScoreFailed(string error)
	{
		reportScoreFailed?.Invoke(error);
	}

	internal static void RaiseReportAchievementFinished()
	{
		reportAchievementFinished?.Invoke();
	}

	internal static void RaiseReportAchievementFailed(string error)
	{
		reportAchievementFailed?.Invoke(error);
	}
}
