using UnityEngine;

//Specify the standard Serialize attribute so that we can serialize these classes with XML serialization
[System.Serializable]
/// <summary>
/// Represents the static information on the game's worlds, characters, balls, info lines and achievements.
/// </summary>
public class GameInfo {
	
	/// <summary>
	/// Filled by XML serialization; arrays are null unless present in the data.
	/// </summary>
	public WorldInfo[] worldInfoArray;
	public CharacterInfo[] characterInfoArray;
	public BallInfo[] ballInfoArray;
	public InfoLine[] infoLineArray; //custom messages for the player.
	public AchievementInfo[] achievementInfoArray; // verbose data on achievements
	
}

[System.Serializable]
/// <summary>
/// Represents a World of the game. A world is a group of levels. 
/// </summary>
public class WorldInfo {
	
	public string name = string.Empty;
	public string displayName = string.Empty;
	/// <summary>
	/// Initial lock state; whether it is unlocked is kept in WorldStatus.
	/// </summary>
	public bool startLocked = false; //determines whether this world is locked by default
	public LevelInfo[] levelInfoArray;
	/// <summary>
	/// -1 means no index; the default before data is loaded.
	/// </summary>
	public int firstCustomLevel = -1;
}

[System.Serializable]
/// <summary>
/// Represents a level of the game. 
/// </summary>
public class LevelInfo {
	
	public string name = string.Empty;
	public string displayName = string.Empty;
	public string fileName = string.Empty;
	public int[] targetScore = null;
	public bool startLocked = false; //determines whether this level is locked by default
	public bool dpLevel = false;
	public bool onlineAllowed = true;
	public int[] helpScreenIndexArray;
	public int defaultCharacterType = 0;
	public int defaultBallType = 0;
	public bool pauseWhileShooting = false;
	public bool custom = false;
	/// <summary>
	/// Default is read from Physics.gravity at construction, so it follows whatever global gravity
	/// is then.
	/// </summary>
	public float gravityOverride = Physics.gravity.y;
	
	public LevelInfo()
	{
		// Always three slots, 0 to 2, for the one- to three-star thresholds; serialized data may
		// replace the array.
		targetScore = new int[3]; //indicies correspond to 1, 2, and 3 star scores
	}
}

[System.Serializable]
/// <summary>
/// Defines a Character (really, a ball shape) within the game, and what Prefab should be instantiated to create it.
/// </summary>
public class CharacterInfo {
	
	public string name = string.Empty;
	public string displayName = string.Empty;
	public string prefabName = string.Empty;
	/// <summary>
	/// Empty by default, like the other strings here, rather than null.
	/// </summary>
	public string twinPrefabName = string.Empty;
	public bool simulateTrajectory = false;
	public bool startLocked = false;
}

[System.Serializable]
/// <summary>
/// Defines a Ball within the game, and what Prefab should be instantiated to create it.
/// </summary>
public class BallInfo {
	
	public string name = string.Empty;
	public string displayName = string.Empty;
	public string prefabName = string.Empty;
	public bool startLocked = false;
}

[System.Serializable]
/// <summary>
/// Field data only. Stores one line of an achievement's description.
/// </summary>
public class DescriptionLine {
	
	/// <summary>
	/// No default, so lines missing from the data stay null.
	/// </summary>
	public string line;
}

[System.Serializable]
/// <summary>
/// Defines an Achievement of the game. This class should be populated from an XML file of simple format, as should GameInfo above.
/// </summary>
public class AchievementInfo {
	
	public string name;
	public DescriptionLine[] descriptionLineArray;
}
