using UnityEngine;

//Specify the standard Serialize attribute so that we can serialize these classes with XML serialization
[System.Serializable]
/// <summary>
/// Represents a message to be shown on a user's Facebook page, with its link, link description, image link and caption.
/// </summary>
public class FacebookMessage
{
	public string message;
	public string link;
	public string linkDescription;
	public string imageLink;
	public string caption;
	
	/// <summary>
	/// Arguments arrive in a different order from the assignments; caption is fifth, after
	/// imageLink.
	/// </summary>
	public FacebookMessage( string newMessage, string newLink, string newLinkDescription, string newImageLink, string newCaption )
	{
		message = newMessage;
		link = newLink;
		linkDescription = newLinkDescription;
		caption = newCaption;
		imageLink = newImageLink;
	}
}
