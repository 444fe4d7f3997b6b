// Stand-in for the Game Center multiplayer plug-in (GameCenterMultiplayerBinding, GameCenterMultiplayerManager): the host plays the peer.
using System;

public static class GameCenterMultiplayerBinding
{
	/// <summary>Prints the matchmaker; the match is found when the host says `match`.</summary>
	public static void showMatchmakerWithMinMaxPlayers(int minPlayers, int maxPlayers)
	{
		Console.WriteLine("[game center] matchmaker for " + minPlayers + " to " + maxPlayers + " players");
	}

	/// <summary>Prints the message that the peer would receive.</summary>
	public static void sendMessageToAllPeers(string objectName, string method, string param, bool reliable)
	{
		Console.WriteLine("[peer out] " + objectName + "." + method + "(" + param + ")");
	}

	public static void disconnectFromMatch()
	{
		Console.WriteLine("[game center] left the match");
	}
}

/// <summary>A match that the matchmaker found.</summary>
public class GameCenterMatch
{
}

/// <summary>
/// In the engine this component sits on a prefab and receives the native callbacks; here the
/// host's entry points below raise its static events, so the component does nothing.
/// </summary>
public class GameCenterMultiplayerManager : UnityEngine.MonoBehaviour
{
	/// <summary>The player id that the host's peer connects under.</summary>
	const string HostPeerId = "peer";

	/// <summary>Raised with the player id.</summary>
	public static event Action<string> playerConnected;
	public static event Action<GameCenterMatch> matchmakerFoundMatch;
#pragma warning disable 0067 // never raised: declared because the game subscribes to them
	/// <summary>Raised with the player id.</summary>
	public static event Action<string> playerDisconnected;
	/// <summary>Raised with the reason.</summary>
	public static event Action<string> playerConnectionFailed;
	public static event Action matchmakerCancelled;
#pragma warning restore 0067

	/// <summary>
	/// The host's `match`: the matchmaker found a match. Raises matchmakerFoundMatch, then
	/// playerConnected("peer"): the game plays an online turn only while its remote player is
	/// connected (FrontEnd.OnlinePlayerConnected).
	/// </summary>
	public static void HostFoundMatch()
	{
		Console.WriteLine("[game center] match found");
		matchmakerFoundMatch?.Invoke(new GameCenterMatch());
		playerConnected?.Invoke(HostPeerId);
	}

	/// <summary>
	/// The host's `peer METHOD ARG`: the peer's message, delivered as the game sends its own: the
	/// named object gets SendMessage(method, arg).
	/// </summary>
	public static void HostPeerMessage(string objectName, string method, string arg)
	{
		Console.WriteLine("[peer in] " + objectName + "." + method + "(" + arg + ")");
		UnityEngine.GameObject target = UnityEngine.GameObject.Find(objectName);
		if (target == null)
		{
			Console.WriteLine("[peer in] no object named " + objectName);
			return;
		}
		target.SendMessage(method, arg);
	}
}
