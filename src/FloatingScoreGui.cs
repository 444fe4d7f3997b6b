/*
 * Serializable data record pairing a text and timer with a world position, a screen position and
 * an initial camera position.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatingScoreGui
{
	public Vector3 initialCameraPosition = default(Vector3);
    public Vector3 pos = default(Vector3);
	public Vector2 screenPos = default(Vector2);
    public float timer;
    public string text;
}
