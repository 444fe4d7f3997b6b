using System;
using UnityEngine;

[Serializable]
public class TouchInfo
{
	public Vector2 v2MouseStart;
	public Vector2 v2MouseEnd;
	public Vector2 v3SSMouseStart;
	public Vector2 v3SSMouseEnd;
}

[Serializable]
public class GlobalTouchHandler : MonoBehaviour
{
	public int granularity;					//	offset + the touches by some granularity, i.e. 10 or 20 pixels
	public Camera cameraObj;				//	The camera that will be used for screenspace change
	public GameObject[] targets;			//	The objects that will receive touch messages
	
	/// <summary>
	/// Kept separately from Input so a press is treated as one gesture until release.
	/// </summary>
	bool bHolding;							//	Always Track if the mouse is down or not
	bool bReleased;							//	Explicit check for when the mouse up happens
	
	TouchInfo touchInfo;					//	Create object to be sent down
	
	// Start ##########################################	
	
	//Zoom Stuff
	bool bMultiHold;
	Vector2 v2Pinch;
	float fPinchMag;
	float fMinSize;
	float fMaxSize;
	/// <summary>
	/// Static so other scripts can read and set the zoom through the accessors without a reference
	/// to this handler.
	/// </summary>
	static float desiredOrthographicSize = 3.0f;
	GameObject objBoundaryCam;
	
	public GlobalTouchHandler()
	{
		granularity = 1;
		v2Pinch = new Vector2( 0, 0 );
		fMinSize = 1;
		fMaxSize = 60;
	}
	
	/// <summary>
	/// Zoom limits and sky and light colours come from parameters on the "Boundary_Camera" object;
	/// colour channels are stored as 0–255 and scaled to 0–1.
	/// </summary>
	public virtual void Start()
	{
		cameraObj = Camera.allCameras[0];
		
		objBoundaryCam = GameObject.Find("Boundary_Camera");
		float initialZoom = BLEEDParameters.GetValueByName(objBoundaryCam, "InitialZoom");
		desiredOrthographicSize = initialZoom;
		fMinSize = BLEEDParameters.GetValueByName(objBoundaryCam, "MinZoom");
		fMaxSize = BLEEDParameters.GetValueByName(objBoundaryCam, "MaxZoom");
		
		Color newSky = new Color();
		newSky.r = BLEEDParameters.GetValueByName(objBoundaryCam, "Sky_R") / 255.0f;
		newSky.g = BLEEDParameters.GetValueByName(objBoundaryCam, "Sky_G") / 255.0f;
		newSky.b = BLEEDParameters.GetValueByName(objBoundaryCam, "Sky_B") / 255.0f;
		newSky.a = 1.0f;
		cameraObj.backgroundColor = newSky;
		
		GameObject goBackyardLighting = GameObject.Find("BackyardLighting");
		if (goBackyardLighting)
		{
			Light backyardLight = goBackyardLighting.GetComponentInChildren(typeof(Light)) as Light;
			if (backyardLight)
			{	
				Color lightColor = backyardLight.color;
				lightColor.r = BLEEDParameters.GetValueByName(objBoundaryCam, "Light_R") / 255.0f;
				lightColor.g = BLEEDParameters.GetValueByName(objBoundaryCam, "Light_G") / 255.0f;
				lightColor.b = BLEEDParameters.GetValueByName(objBoundaryCam, "Light_B") / 255.0f;
				lightColor.a = 1.0f;
				backyardLight.color = lightColor;
		
				backyardLight.intensity = BLEEDParameters.GetValueByName(objBoundaryCam, "Intensity");
			}
		}
		
		// GET REFERENCES
		touchInfo = new TouchInfo();
		
		ResetSimulation( 0 );
	}

	/// <summary>
	/// Rebuilds the target list with the current basketball, since that object may have changed
	/// since the last reset.
	/// </summary>
	public virtual void ResetSimulation(int spawnIndex)
	{
		Debug.Log( "GlobalTouch: ResetSimulation" );
		bReleased = false;
		bHolding = false;
		
		//	Allocate Array and Send to Target(s)
		UnityScript.Lang.Array targetList = new UnityScript.Lang.Array();
		targetList.Push( DPGame.basketball );
		targetList.Push( gameObject );
		targets = targetList.ToBuiltin( typeof(GameObject) ) as GameObject[];
		
		//	Validity Check
		granularity = Mathf.Max( 1, granularity );	//	block zero and lower

	}
	
	public virtual void OnDrag()
	{
		//	Mouse End
		touchInfo.v2MouseEnd = Input.mousePosition;							//	Copy Current Position into touch var
		// Quantizing before comparing with the mouse position means sub-grid moves still trigger a
		// drag.
		touchInfo.v2MouseEnd = QuantizeV2( touchInfo.v2MouseEnd, (float)granularity );	//	If we want to snap to gridlines, do it here
		touchInfo.v3SSMouseEnd = cameraObj.ScreenToWorldPoint( new Vector3( touchInfo.v2MouseEnd.x, touchInfo.v2MouseEnd.y, cameraObj.nearClipPlane ) );	//	Do a rough conversion
		
		// Send Throw Simulation Results to any target
		int i;
		for( i = 0; i < targets.Length; i++ )
			targets[i].SendMessage( "OnTouchDrag", touchInfo, SendMessageOptions.DontRequireReceiver );
	}
	
	public virtual void OnDown()
	{
		//  Raise Holding Flag
		bHolding = true;
		
		//	Mouse Start
		touchInfo.v2MouseStart = Input.mousePosition;
		touchInfo.v2MouseStart = QuantizeV2( touchInfo.v2MouseStart, (float)granularity );
		
		//	Mouse End
		touchInfo.v2MouseEnd = touchInfo.v2MouseStart;
		
		//	Magnify where we clicked to world coords
		touchInfo.v3SSMouseStart = cameraObj.ScreenToWorldPoint( new Vector3(touchInfo.v2MouseStart.x, touchInfo.v2MouseStart.y, cameraObj.nearClipPlane) );
		touchInfo.v3SSMouseEnd = touchInfo.v3SSMouseStart;
		
		// Send Throw Simulation Results to any target
		int i;
		for( i = 0; i < targets.Length; i++ )
			targets[i].SendMessage( "OnTouchDown", touchInfo, SendMessageOptions.DontRequireReceiver );
	}
	
	public virtual void OnUp()
	{
		// Clear Flag
		bHolding = false;
		bReleased = true;
		
		// Let targets know
		int i;
		for( i = 0; i < targets.Length; i++ )
			targets[i].SendMessage( "OnTouchUp", touchInfo, SendMessageOptions.DontRequireReceiver );
	
	}
	
	public virtual void Update()
	{
		//  Get Magnitude in screenspace of this pinch
		float newOrthoSize = default(System.Single);
		float fMagnitude = default(System.Single);
		float fZoomDelta = default(System.Single);
		
		//	Validity check
		int count = Input.touchCount;
		
		// Delegate Per-Touch Event handling
		if((count) < 2)	//	1-Finger Stuff
		{
			bMultiHold = false;
			if(Input.anyKeyDown && !bHolding)
				OnDown();	//	Start Holding
			else if( bHolding )
			{
				//	Update Touch Info is needed
				if(Input.anyKey)
				{
					if(Input.mousePosition != (Vector3)touchInfo.v2MouseEnd)
						OnDrag();
				}
				else
					OnUp();
			}
		}
		else if((count) == 2)	//	2-Finger Stuff
		{
			// Disable 1-Finger Gestures, if had
			if(bHolding)
			{
				OnUp();
				bHolding = false;
			}
			
			// Capture Magnitude of Change in Screenspace
			Touch[] fingers = Input.touches;
			Vector2 diff = fingers[0].position-fingers[1].position;
			
			// bAllow use of pythag in screenspace yayaya
			fMagnitude = diff.magnitude;
			// The first two-finger frame only records the spread; zooming starts on the next frame
			// so there is no jump.
			if(!bMultiHold)
			{
				bMultiHold = true;	//	Touch Began
				fPinchMag = fMagnitude;
			}
			else
			{
				// Perform Zoom shit, snap it on the beginning for mod
				newOrthoSize = desiredOrthographicSize;
				
				// Fingers moving apart give a negative delta and zoom in; e.g. spreading 50 pixels
				// shrinks the size by 1.
				fZoomDelta = fPinchMag - fMagnitude;							//	Get Diff
				fZoomDelta *= 0.02f;											//	Apply Attenuation
				// Resetting the spread each frame makes the zoom follow per-frame change rather
				// than total distance.
				fPinchMag = fMagnitude;											//	Reset Mag
				
				//Do Zoom Calcs
				newOrthoSize = Mathf.Max( fMinSize, Mathf.Min( fMaxSize, newOrthoSize + fZoomDelta ) );
				
				//Apply It
				desiredOrthographicSize = newOrthoSize;
			}
		}
		
		//PC Zoom code
		float fMouseWheel = Input.GetAxis("Mouse ScrollWheel");
		if(fMouseWheel != 0)
		{
			newOrthoSize = desiredOrthographicSize;
			// Proportional to the current size, e.g. size 10 and wheel 0.1 gives 9.5.
			newOrthoSize -= fMouseWheel * newOrthoSize * 0.5f;									//Apply Attenuation, not as much as mobile though
			// The zoom delta is zero unless a pinch ran this same frame, in which case it is added
			// a second time.
			newOrthoSize = Mathf.Max( fMinSize, Mathf.Min( fMaxSize, newOrthoSize + fZoomDelta ) );
			desiredOrthographicSize = newOrthoSize;
		}
	}
		
	/// <summary>
	/// Floors toward negative infinity, e.g. 27 with granularity 10 gives 20 and -3 gives -10.
	/// </summary>
	public virtual Vector2 QuantizeV2(Vector2 v2input,  float fGran)
	{	//	Snap to floor value granularity in x and y
		v2input.x = Mathf.Floor(v2input.x / fGran) * fGran;
		v2input.y = Mathf.Floor(v2input.y / fGran) * fGran;
			
		return v2input;
	}
	
	public virtual Vector3 QuantizeV3(Vector3 v3input,  float fGran)
	{	//	Snap to floor value granularity in x and y
		v3input.x = Mathf.Floor(v3input.x / fGran) * fGran;
		v3input.y = Mathf.Floor(v3input.y / fGran) * fGran;
		v3input.z = Mathf.Floor(v3input.z / fGran) * fGran;
			
		return v3input;
	}
	
	public static float GetOrthographicSize()
	{
		return desiredOrthographicSize;
	}
	
	public static void SetOrthographicSize(float newSize)
	{
		desiredOrthographicSize = newSize;
	}
}
