using System;
using UnityEngine;

/// <summary>
/// A score that floats up from where it was earned; the HUD draws and ages each one.
/// </summary>
[Serializable]
public class FloatingScore
{
	public Vector3 collisionPos;
	public float score;
	public bool isMultiply;
}

/// <summary>
/// A point of a HORSE shot's flight, so the copying player sees the path to match.
/// </summary>
[Serializable]
public class HorseBreadcrumb
{
	public Vector3 pos;
}

/// <summary>
/// A barrier a HORSE shot hit, by the collider's id, so the copy must hit the same ones.
/// </summary>
[Serializable]
public class HorseCollision
{
	public Vector3 pos;
	public int colliderId;
}

/// <summary>
/// An online battle turn's result, sent to the other player as XML.
/// </summary>
[Serializable]
public class ShotResults
{
	public bool shotMade;
	public int totalScore;
	public int characterType;
	public int ballType;
}

/// <summary>
/// An online HORSE turn's result, sent to the other player as XML, with the shot's path and
/// the barriers it hit.
/// </summary>
[Serializable]
public class HorseShotResults
{
	public bool shotMade;
	public int characterType;
	public int ballType;
	public HorseBreadcrumb[] horseBreadcrumbArray;
	public HorseCollision[] horseCollisionArray;
}
