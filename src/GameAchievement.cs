using UnityEngine;
using System;


//Specify the standard Serialize attribute so that we can serialize these classes with XML serialization
[System.Serializable]
/// <summary>
/// Represents a game achievement.
/// </summary>
public class Achievement {
		
	public string name;
	public string codeName;
	public string gameCenterId;
	public bool completed=false;
	/// <summary>
	/// Stays at DateTime's default until completed.
	/// </summary>
	public DateTime dateCompleted;
	/// <summary>
	/// Tracks posting separately so a completed achievement can be sent later.
	/// </summary>
	public bool postedToGameCenter=false;
	
	public Achievement( string newName, string newCodeName, string newGameCenterId ){
		name = newName;
		codeName = newCodeName;
		gameCenterId=newGameCenterId;
	}
}

[System.Serializable]
/// <summary>
/// Represents a counted game achievement stat.
/// </summary>
public class AchievementCountStat {
	
	//Same members as above, with an added tally field for some achievements that require a repeated completion.
	public string name;
	public string codeName;
	/// <summary>
	/// Always starts at zero; completion depends on the count reaching some target elsewhere.
	/// </summary>
	public int count;
	public DateTime dateRepeated;
	
	public AchievementCountStat( string newName, string newCodeName ){
		name=newName;
		codeName=newCodeName;
		count=0;
	}
}

[System.Serializable]
/// <summary>
/// Represents a notification for an achievement of the game.
/// </summary>
public class AchievementNotification {
	
	public string name;
	
	/// <summary>
	/// Carries only the achievement name.
	/// </summary>
	public AchievementNotification( string newName ){ name=newName; }
}
