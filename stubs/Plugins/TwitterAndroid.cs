// Stand-in for the Twitter sharing plug-in (TwitterAndroid): sign-in always succeeds, posts print the text.
using System;

public static class TwitterAndroid
{
	/// <summary>The user name that a login reports.</summary>
	const string UserName = "player";

	static bool loggedIn;

	/// <summary>Takes the app's key and secret; there is no service to register them with.</summary>
	public static void init(string consumerKey, string consumerSecret)
	{
	}

	/// <summary>False until a login has succeeded.</summary>
	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	/// <summary>
	/// Prints the dialog; two frames later the user is logged in and loginDidSucceedEvent is raised
	/// with the user name. Two, not one: the game moves from asking to LoggingIn one frame after
	/// it opens this dialog (DPGame.UpdateTwitter) and takes the answer only in LoggingIn.
	/// </summary>
	public static void showLoginDialog()
	{
		Console.WriteLine("[twitter] login dialog");
		PluginQueue.Later(() => PluginQueue.Later(() =>
		{
			loggedIn = true;
			Console.WriteLine("[twitter] logged in as " + UserName);
			TwitterAndroidManager.RaiseLoginDidSucceed(UserName);
		}));
	}

	/// <summary>
	/// Prints the text. On the next frame: requestSucceededEvent, or requestFailedEvent when
	/// nobody is logged in.
	/// </summary>
	public static void postUpdate(string status)
	{
		Console.WriteLine("[twitter] post: " + status);
		PluginQueue.Later(() =>
		{
			if (!loggedIn)
			{
				TwitterAndroidManager.RaiseRequestFailed("not logged in");
				return;
			}
			TwitterAndroidManager.RaiseRequestSucceeded("posted: " + status);
		});
	}
}

public static class TwitterAndroidManager
{
	/// <summary>Raised with the user name.</summary>
	public static event Action<string> loginDidSucceedEvent;
	/// <summary>Raised with the request's result text.</summary>
	public static event Action<string> requestSucceededEvent;
	/// <summary>Raised with an error text.</summary>
	public static event Action<string> requestFailedEvent;
#pragma warning disable 0067 // never raised: declared because the game subscribes to it
	public static event Action<string> loginDidFailEvent;
#pragma warning restore 0067

	internal static void RaiseLoginDidSucceed(string userName)
	{
		loginDidSucceedEvent?.Invoke(userName);
	}

	internal static void RaiseRequestSucceeded(string result)
	{
		requestSucceededEvent?.Invoke(result);
	}

	internal static void RaiseRequestFailed(string error)
	{
		requestFailedEvent?.Invoke(error);
	}
}
