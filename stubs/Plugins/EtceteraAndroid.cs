// Stand-in for the device-alert plug-in (EtceteraAndroid): alerts print, and the host's answer to the alert on screen raises the manager's events.
using System;

public static class EtceteraAndroid
{
	/// <summary>Prints a two-button alert; the host answers with `alert BUTTON` or `alert cancel`.</summary>
	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Console.WriteLine("[alert] " + title + " | " + message + " | [" + positiveButton + "] [" + negativeButton + "]");
		EtceteraAndroidManager.open = new[] { positiveButton, negativeButton };
	}

	/// <summary>Prints a one-button alert; the host answers with `alert BUTTON` or `alert cancel`.</summary>
	public static void showAlert(string title, string message, string button)
	{
		Console.WriteLine("[alert] " + title + " | " + message + " | [" + button + "]");
		EtceteraAndroidManager.open = new[] { button };
	}
}

public static class EtceteraAndroidManager
{
	/// <summary>The buttons of the alert on screen; null when none is shown.</summary>
	internal static string[] open;

	/// <summary>Raised with the text of the button pressed.</summary>
	public static event Action<string> alertButtonClickedEvent;

	/// <summary>Raised when the alert is dismissed without a button (back key, outside tap).</summary>
	public static event Action alertCancelledEvent;

	/// <summary>The host's `alert BUTTON`: the player pressed the button with this text.</summary>
	public static void HostAlertButton(string button)
	{
		if (open == null || Array.IndexOf(open, button) < 0)
		{
			Console.WriteLine("[alert] no alert with [" + button + "] on screen");
			return;
		}
		open = null;
		Console.WriteLine("[alert] pressed [" + button + "]");
		Action<string> handler = alertButtonClickedEvent;
		if (handler != null)
			handler(button);
	}

	/// <summary>The host's `alert cancel`: the player dismissed the alert.</summary>
	public static void HostAlertCancel()
	{
		if (open == null)
		{
			Console.WriteLine("[alert] no alert on screen");
			return;
		}
		open = null;
		Console.WriteLine("[alert] cancelled");
		Action handler = alertCancelledEvent;
		if (handler != null)
			handler();
	}
}
