using UnityEngine;
//Specify the standard Serialize attribute so that we can serialize these classes with XML serialization
[System.Serializable]
/// <summary>
/// Field data only. Stores one message line the player can be shown.
/// </summary>
public class InfoLine {
	
	/// <summary>
	/// No default, so a line missing from the data stays null.
	/// </summary>
	public string line;
}//end class
