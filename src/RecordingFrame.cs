using System;
using UnityEngine;

/// <summary>
/// What a replay records. Recording writes the sound and oscillator frames as Sound and
/// PanningBox; playback reads them as NS_COLLISIONAUDIO and NS_COLLISIONOSCILLATOR, so each
/// pair is one value.
/// </summary>
[Serializable]
public enum RecordingObject
{
	Character,
	Sound,
	NS_COLLISIONAUDIO = Sound,
	PanningBox,
	NS_COLLISIONOSCILLATOR = PanningBox,
	NS_SPRITEANIMATOR,
}

/// <summary>
/// One recorded state of an object, or a special frame (a sound, an oscillator, an animation)
/// that names its target.
/// </summary>
[Serializable]
public class RecordingFrame
{
	public float fTime;
	public Vector2 v2Position;
	public Vector2 v2Velocity;
	public float zRotation;
	public float zRotVelocity;
	public RecordingObject eObject;
	public string strTargetObject;
	public string strAnimName;

	public RecordingFrame Clone()
	{
		return MemberwiseClone() as RecordingFrame;
	}
}

public static class MultiDim
{
	public static RecordingFrame[][] JaggedFrame(int n)
	{
		return new RecordingFrame[n][];
	}
}
