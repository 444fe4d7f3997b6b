using UnityEngine;

//Specify the standard Serialize attribute so that we can serialize these classes with XML serialization
[System.Serializable]
/// <summary>
/// Represents a score for a world and level of the game, together with how many times it was achieved.
/// </summary>
public class ScoreMetric {
	
	public int world;
	public int level;
	public int score;
	/// <summary>
	/// Number of times this world, level and score combination was reached.
	/// </summary>
	public int times;
}
