using UnityEngine;

//Specify the standard Serialize attribute so that we can serialize these classes with XML serialization
[System.Serializable]
/// <summary>
/// Represents a message to be tweeted from a user's feed.
/// </summary>
public class TwitterMessage
{
	public string message;

	/// <summary>
	/// Only the message text is stored.
	/// </summary>
	public TwitterMessage( string newMessage )
	{
		message = newMessage;
	}//end constructor
}//end class
