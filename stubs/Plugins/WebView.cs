// Stand-in for the game's own native WebView plug-in: the news ticker parses for real; web pages and pop-ups print what they show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Xml;

public static class WebView
{
	class TickerMessage
	{
		public string title;
		public string description;
		public string url;
	}

	static List<TickerMessage> tickerMessages = new List<TickerMessage>();
	static int purchasePromptState;
	static bool webViewOn;

	/// <summary>
	/// Reads {"total_entries":n,"messages":[{"title":..,"description":..,"url":..}]}; the messages
	/// replace the ticker's list (a missing field reads as ""). Malformed text throws and leaves
	/// the list as it was.
	/// </summary>
	public static void ParseTickerJSONString(string json)
	{
		List<TickerMessage> parsed = new List<TickerMessage>();
		using (JsonDocument doc = JsonDocument.Parse(json))
		{
			JsonElement messages;
			if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("messages", out messages) && messages.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement m in messages.EnumerateArray())
				{
					TickerMessage message = new TickerMessage();
					message.title = JsonText(m, "title");
					message.description = JsonText(m, "description");
					message.url = JsonText(m, "url");
					parsed.Add(message);
				}
			}
		}
		tickerMessages = parsed;
	}

	static string JsonText(JsonElement obj, string name)
	{
		JsonElement value;
		if (obj.ValueKind != JsonValueKind.Object || !obj.TryGetProperty(name, out value))
			return "";
		if (value.ValueKind == JsonValueKind.String)
			return value.GetString();
		if (value.ValueKind == JsonValueKind.Null)
			return "";
		return value.GetRawText();
	}

	/// <summary>
	/// Reads an RSS feed: each &lt;item&gt; gives a message from its title, description and link
	/// (no link gives an empty url); the messages replace the ticker's list. Malformed text throws
	/// and leaves the list as it was.
	/// </summary>
	public static void ParseTickerXMLString(string xml)
	{
		XmlReaderSettings settings = new XmlReaderSettings();
		settings.DtdProcessing = DtdProcessing.Ignore;
		settings.XmlResolver = null;
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
			doc.Load(reader);
		List<TickerMessage> parsed = new List<TickerMessage>();
		foreach (XmlNode item in doc.GetElementsByTagName("item"))
		{
			TickerMessage message = new TickerMessage();
			message.title = ChildText(item, "title");
			message.description = ChildText(item, "description");
			message.url = ChildText(item, "link");
			parsed.Add(message);
		}
		tickerMessages = parsed;
	}

	static string ChildText(XmlNode parent, string localName)
	{
		foreach (XmlNode child in parent.ChildNodes)
		{
			if (child.NodeType == XmlNodeType.Element && child.LocalName == localName)
				return child.InnerText.Trim();
		}
		return "";
	}

	public static int GetTotalTickerMessages()
	{
		return tickerMessages.Count;
	}

	/// <summary>The message's title; "" for an index outside the list.</summary>
	public static string GetTickerTitle(int index)
	{
		return index >= 0 && index < tickerMessages.Count ? tickerMessages[index].title : "";
	}

	/// <summary>The message's description; "" for an index outside the list.</summary>
	public static string GetTickerDescription(int index)
	{
		return index >= 0 && index < tickerMessages.Count ? tickerMessages[index].description : "";
	}

	/// <summary>The message's link; "" when it has none or for an index outside the list.</summary>
	public static string GetTickerURL(int index)
	{
		return index >= 0 && index < tickerMessages.Count ? tickerMessages[index].url : "";
	}

	/// <summary>Prints the page; the view is on until the next frame, when the player has closed it.</summary>
	public static void ShowWebPage(string url)
	{
		Console.WriteLine("[web view] " + url);
		webViewOn = true;
		PluginQueue.Later(() => webViewOn = false);
	}

	public static bool isWebViewOn()
	{
		return webViewOn;
	}

	/// <summary>Set by the game; 2 asks it to open the store (FrontEnd.Update).</summary>
	public static int getPurchasePromptState()
	{
		return purchasePromptState;
	}

	public static void setThePurchasePromptState(int state)
	{
		purchasePromptState = state;
	}

	/// <summary>Asks until the rating prompt has been shown once (RatingReviewShown in the saved preferences).</summary>
	public static bool shouldAskForRatingReviewAtLaunch()
	{
		return shouldAskForRatingReview();
	}

	public static bool shouldAskForRatingReview()
	{
		return UnityEngine.PlayerPrefs.GetInt("RatingReviewShown") == 0;
	}

	public static void askForRatingReview()
	{
		Console.WriteLine("[web view] pop-up: please rate this game");
		UnityEngine.PlayerPrefs.SetInt("RatingReviewShown", 1);
	}

	public static void onTwitterLoginFailed()
	{
		Console.WriteLine("[web view] pop-up: Twitter login failed");
	}

	public static void showCannotOpenWebPage()
	{
		Console.WriteLine("[web view] pop-up: cannot open the web page, no internet connection");
	}

	public static void showPayToUnlock()
	{
		Console.WriteLine("[web view] pop-up: buy this in the store to unlock it");
	}

	public static void showRandomPurchasePromptUnlockAllLevels()
	{
		Console.WriteLine("[web view] pop-up: unlock all levels?");
	}

	public static void showRandomPurchasePromptUnlockEditor()
	{
		Console.WriteLine("[web view] pop-up: unlock the level editor?");
	}

	public static void showRandomPurchasePromptUnlockTyreke()
	{
		Console.WriteLine("[web view] pop-up: unlock the extra character?");
	}

	public static void showInGameEditorNeedCharacter()
	{
		Console.WriteLine("[web view] pop-up: place a character before playing the level");
	}
}
