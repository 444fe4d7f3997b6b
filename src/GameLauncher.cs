/*
 * Picks a display resolution, stores it with DPGame, then instantiates one prefab from Resources
 * chosen by launchMode.
 */
using System;
using UnityEngine;

[Serializable]
public class GameLauncher : MonoBehaviour
{
	public LaunchModeEnum launchMode;
	public ResolutionsEnum resolution;
	
	GameObject instance;
	
	/// <summary>
	/// Undefined makes Start derive the resolution from the screen unless another value is
	/// serialized.
	/// </summary>
	public GameLauncher()
	{
		resolution = ResolutionsEnum.Undefined;
	}
	
	public virtual void Start()
	{
		// Outside the desktop players and editors, or when no resolution is set, take it from the screen width
		if( ( Application.platform != RuntimePlatform.OSXEditor &&
			  Application.platform != RuntimePlatform.OSXPlayer &&
			  Application.platform != RuntimePlatform.WindowsPlayer &&
			  Application.platform != RuntimePlatform.WindowsEditor ) ||
			resolution == ResolutionsEnum.Undefined )
		{
			// Example: a screen 1136 pixels wide picks e960x640, and one 480 wide picks e480x320.
			if ( Screen.width >= 640 )
				resolution = ResolutionsEnum.e960x640;
			else
				resolution = ResolutionsEnum.e480x320;				
		}
			
		DPGame.SetCurrentResolution( resolution );
		// The resolution is stored before the prefab is instantiated, so the prefab sees it on
		// creation; an unmatched launchMode leaves instance null.
		switch ( launchMode ) {
		case LaunchModeEnum.LaunchMode_BLEED:
			instance = (Instantiate( Resources.Load("BLEEDPrefabs/BLEEDInstance") ) as GameObject);
			break;
		case LaunchModeEnum.LaunchMode_Game:
			instance = (Instantiate( Resources.Load("FrontEndPrefabs/FrontEnd") ) as GameObject);
			break;
		case LaunchModeEnum.LaunchMode_ScreenTest:
			instance = (Instantiate( Resources.Load("ScreenTest") ) as GameObject);
			break;
		}
	}
}
