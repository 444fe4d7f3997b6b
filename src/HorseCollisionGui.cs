/*
 * Serializable record of text with its world, screen and initial camera positions.
 */
using System;
using UnityEngine;

[Serializable]
public class HorseCollisionGui
{
	public Vector3 initialCameraPosition = default(Vector3);
	public Vector3 pos = default(Vector3);
	public Vector2 screenPos = default(Vector2);
	public string text;
}
