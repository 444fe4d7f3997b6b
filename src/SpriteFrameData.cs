using UnityEngine;

//Info about this frame in a sprite anim
[System.Serializable]
public class FrameData
{
	//Texture used for this frame
	public Texture tex;
	
	public Vector2 v2TexOffset;
	
	public Vector2 v2TexScale;
	
	public Vector2 v2SizeInPixels;
	
	public Vector3 v3ObjectScale;
	
	public Vector3 v3PosOffset;
}

[System.Serializable]
public class SpriteAnimData
{
	//Memo for the designer
	public string name;
	
	//The "master" sprite
	public string frameOneSpriteName;
	
	//How many frames is this anim?
	public int frameCount;
	
	//FPS
	public float playbackFPS;
	
	//How many times do we play - (-1) looping
	public int loopCount;
	
	//Do we start playing the anim when the thing hits a trigger?
	public bool playOnTrigger;
	
	//Do we start playing the anim on hit?
	public bool playOnCollision;
	
	//Sequences / Blending
	public string chainToAnim;

	
	[HideInInspector]
	public int animCurLoop;
	
	[HideInInspector]
	public float animFrameTime;
	
	[HideInInspector]
	public float animFrameTimer; 
	
	[HideInInspector]
	public int animCurFrame; 
	
	//A list of frame info
	[HideInInspector]
	public FrameData[] animListFrames;
	
	public SpriteAnimData(){
		frameOneSpriteName = "frame_01";
		frameCount = 1;
		playbackFPS = 10;
		// A loopCount of -1 means loop forever.
		loopCount = -1;
	}
	
}
