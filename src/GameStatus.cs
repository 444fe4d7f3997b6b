using UnityEngine;

//Specify the standard Serialize attribute so that we can serialize these classes with XML serialization
[System.Serializable]
/// <summary>
/// Represents the current status of the player in a particular game with respect to its worlds, levels, characters and balls.
/// </summary>
public class GameStatus {
	
	public bool muteOptionOn = false; //Turn off sound and/or music
	public bool zoomOptionOn = false;
	public bool allLevelsUnlocked = false;
	public bool inGameEditorUnlocked = false;
	
	/// <summary>
	/// Progress arrays carry no indexes of their own; they pair with the GameInfo arrays by
	/// position.
	/// </summary>
	public WorldStatus[] worldStatusArray;
	
	public CharacterStatus[] characterStatusArray;
	
	public BallStatus[] ballStatusArray;
}

[System.Serializable]
/// <summary>
/// Represents the status of a particular world within the game.
/// </summary>
public class WorldStatus {
	
	public bool locked = false;
	public bool completed = false;
	public LevelStatus[] levelStatusArray;	
	
}

[System.Serializable]
/// <summary>
/// Represents the status of a particular level within the game.
/// </summary>
public class LevelStatus {
	
	public int highScore = 0;
	public bool locked = false;
	public int playCount = 0;
	public int secondsPlayed = 0;
	public int shotsMade = 0;
	/// <summary>
	/// Left at DateTime's default until a high score is set.
	/// </summary>
	public System.DateTime highScoreDate;
	/// <summary>
	/// Starts true so an unset score is not treated as waiting to be posted.
	/// </summary>
	public bool highScorePosted = true;
}

[System.Serializable]
/// <summary>
/// Represents the status of a particular character within the game.
/// </summary>
public class CharacterStatus {
	
	public bool locked = false;
	public bool madeBasket = false;
}

[System.Serializable]
/// <summary>
/// Represents the status of a particular ball within the game.
/// </summary>
public class BallStatus {
	
	public bool locked = false;
}
