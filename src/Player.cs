using System;
using UnityEngine;

/// <summary>
/// One entry of ScoreKeeper.playerScoreArray: the player's character, ball, score and HORSE
/// letters, and the trajectory arrow as the player last left it.
/// </summary>
[Serializable]
public class Player
{
	public int characterType;
	// 0 is the default ball.
	public int ballType;
	public int totalScore;
	public int horseLetters;
	public Vector3 prevArrowHeadScale;
	public Vector3 prevArrowShaftScale;
	public Vector3 prevArrowHeadPosition;
	public Vector3 prevArrowShaftPosition;
	public Quaternion prevArrowHeadRotation;
	public Quaternion prevArrowShaftRotation;
}

/// <summary>
/// UnityScript enums read as ints, so these values go straight into Player's int fields.
/// </summary>
public static class CharactersEnum
{
	public const int Alex = 0;
}

public static class BallsEnum
{
	public const int Basketball = 0;
}
