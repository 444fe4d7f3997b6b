// Stand-in for the Facebook sharing plug-in (FacebookAndroid): sign-in always succeeds, posts print what would be posted.
using System;

public static class FacebookAndroid
{
	static bool sessionValid;
	static int postCount;

	/// <summary>Takes the app id; there is no service to register it with.</summary>
	public static void init(string appId)
	{
	}

	/// <summary>False until a login has succeeded.</summary>
	public static bool isSessionValid()
	{
		return sessionValid;
	}

	/// <summary>Prints the dialog; on the next frame the session is valid and authDidSucceedEvent is raised.</summary>
	public static void showLoginDialog()
	{
		Console.WriteLine("[facebook] login dialog");
		PluginQueue.Later(() =>
		{
			sessionValid = true;
			Console.WriteLine("[facebook] logged in");
			FacebookAndroidManager.RaiseAuthDidSucceed();
		});
	}

	/// <summary>
	/// Prints what would be posted. On the next frame: dialogDidSucceedEvent with a result text, or
	/// dialogDidFailEvent when nobody is logged in.
	/// </summary>
	public static void showPostMessageDialogWithOptions(string link, string linkDescription, string imageLink, string caption)
	{
		Console.WriteLine("[facebook] post: " + linkDescription + " | " + caption + " | link " + link + " | image " + imageLink);
		PluginQueue.Later(() =>
		{
			if (!sessionValid)
			{
				FacebookAndroidManager.RaiseDialogDidFail("not logged in");
				return;
			}
			postCount++;
			FacebookAndroidManager.RaiseDialogDidSucceed("post_id=local_" + postCount);
		});
	}
}

public static class FacebookAndroidManager
{
	public static event Action authDidSucceedEvent;
	/// <summary>Raised with the post's result text.</summary>
	public static event Action<string> dialogDidSucceedEvent;
	/// <summary>Raised with an error text.</summary>
	public static event Action<string> dialogDidFailEvent;
#pragma warning disable 0067 // never raised: declared because the game subscribes to them
	public static event Action dialogWasCancelledEvent;
	public static event Action<string> authDidFailEvent;
	public static event Action<string> graphRequestDidSucceedEvent;
#pragma warning restore 0067

	internal static void RaiseAuthDidSucceed()
	{
		authDidSucceedEvent?.Invoke();
	}

	internal static void RaiseDialogDidSucceed(string result)
	{
		dialogDidSucceedEvent?.Invoke(result);
	}

	internal static void RaiseDialogDidFail(string error)
	{
		dialogDidFailEvent?.Invoke(error);
	}
}
