using UnityEngine;

[System.Serializable]
public class RecordingData
{
	public	float				fStartTime;

	// Curr “fast” data playback – no sorting needed
	public	RecordingFrame[][]	listFramesFast;

	// records for a (fast) playback
	public	int[]				listCurFrameIdx;
	public	RecordingFrame[]	listPrevFrame;

	/// <summary>
	/// Starts with 50 slots, matching the 50-object limit enforced on registration.
	/// </summary>
	public RecordingData() { listFramesFast = MultiDim.JaggedFrame((int)MaxDefines.MAX_RECORDING_OBJECTS); }
};

[System.Serializable]
public class VCRManager : MonoBehaviour
{
	private static UnityScript.Lang.Array listObjects = new UnityScript.Lang.Array();				// List of GameObjects that will be recorded
	private static UnityScript.Lang.Array listFramesSlow;											// List of RecordImages for each object. Used by records

	private static bool	bRecordMode = true;
	private static float		fInterval = 0.2f;
	private static bool			bRunning;

	public static VCRINITMODE	VCRMode;

	private static float		fPlaybackStartTime;
	private static GameObject	goReceiver;					// object to send "OnVCRFinished" to when we finish

	private static RecordingData rdata;

	public virtual void Start() { }

	//
	// Util: Get / Set recording data
	//
	public static RecordingData VCR_GetRData()
	{
		Debug.Log("-- VCR_GetRData");
		// While recording, the frames are still in listFramesSlow; they are copied in so that a
		// saved replay holds the attempt.
		if (bRecordMode && listFramesSlow != null)
			CopySlowFramesToFast();
		return(rdata);
	}

	private static void CopySlowFramesToFast()
	{
		rdata.listFramesFast = MultiDim.JaggedFrame(listFramesSlow.length);

		for (int i = 0; i < listFramesSlow.length; i++)
			rdata.listFramesFast[i] = (listFramesSlow[i] as UnityScript.Lang.Array).ToBuiltin(typeof(RecordingFrame)) as RecordingFrame[];
	}

	public static void VCR_SetRData(RecordingData newRData) { Debug.Log("-- VCR_SetRData"); rdata = newRData; }

	//
	// CLEAR EVERYTHING
	//
	public static void VCR_ClearAll()
	{
		Debug.Log("-- VCR_ClearAll");

		VCR_Stop();
		listObjects.Clear();
		bRunning = false;
	}

	//
	// INIT (record mode). This is CALLED FROM ANY RECORDABLE SCENE!
	//
	public static void VCR_Init_RecordMode(float interval)
	{
		Debug.Log("-- VCR_Init_RecordMode, interval=" + interval);

		VCR_ClearAll();

		bRecordMode = true;
		fInterval = interval;

		// Slot 0 is always the "FrontEnd" object, which carries special events rather than
		// movement; recorders and playback controllers skip it.
		listObjects.Push(GameObject.Find("FrontEnd"));			// For record mode, our listObjects is ALWAYS starting off with "FrontEnd"
		VCR_Rewind();
	}

	//
	// INIT (playback mode). This is CALLED FROM ANY RECORDABLE SCENE AFTER RECORDING!
	//
	public static void VCR_Init_PlayMode(RecordingData recData, GameObject receiverObject)		// they told us what recording to use; go find them
	{
		Debug.Log("-- VCR_Init_PlayMode, recData=" + recData);

		bRecordMode = false;
		rdata = recData;

		rdata.listCurFrameIdx = new int[(int)MaxDefines.MAX_RECORDING_OBJECTS];
		rdata.listPrevFrame = new RecordingFrame[(int)MaxDefines.MAX_RECORDING_OBJECTS];

		for (int i = 0; i < rdata.listCurFrameIdx.Length; i++)
		{
			rdata.listCurFrameIdx[i] = 0;
			rdata.listPrevFrame[i] = null;
		}

		goReceiver = receiverObject;

		// For playback, must also push "FrontEnd" here again, into a list emptied of the recorded objects
		listObjects.Clear();
		listObjects.Push(GameObject.Find("FrontEnd"));			// For playback mode, our listObjects is ALWAYS starting off with "FrontEnd"
	}

	//
	// INIT — Recursive check to see if it's a rigidbody, or has a "MovingObject" script (used for our "Active Blocks")
	//
	public static bool VCR_Init_RegisterGameObject(GameObject go)
	{
		// Recurse children first
		foreach (Transform child in go.transform)
		{
			VCR_Init_RegisterGameObject(child.gameObject);
		}

		Rigidbody rb = null;
		MovingObject mo = null;

		// Grab all componments to check if we should register or not
		if (go)
		{
			rb = go.GetComponent(typeof(Rigidbody)) as Rigidbody;
			mo = go.GetComponent(typeof(MovingObject)) as MovingObject;
		}

		// Register rigidbody objects (lot to happen here!)
		if (rb || mo)
		{
			Debug.Log("-- VCR_Init_RegisterGameObject, rigidbody object=" + go.name);

			// Verify we don't go over our limit.
			if (listObjects.length >= (int)MaxDefines.MAX_RECORDING_OBJECTS)
			{
				Debug.Log("WARNING: Object '" + go.name + "' not added to record list.  MAX " + MaxDefines.MAX_RECORDING_OBJECTS + " reached.");
				return(false);
			}

			// First, check if it's in there, and exit out if found
			foreach (object listed in listObjects)
			{
				if (listed == go)
					return(true);
			}

			// Add game object into list
			int newCount = listObjects.Push(go);

			// Add record tables (if recording)
			if (bRecordMode)
				listFramesSlow[newCount-1] = new UnityScript.Lang.Array();

		}

		return(true);
	}

	//
	// INIT FINISHED — We have all our game objects. Time to start stuffing recording components into rec-objects.
	//
	public static void VCR_Init_Finished()
	{
		Debug.Log("-- VCR_Init_Finished");	// use the time to review our objects

		GameObject go = null;

		if (bRecordMode)	// RECORD MODE
		{
			// NOTE: "FrontEnd" is always the 1st object in the list, but we don't want to record it.
			//  That's because the recorder overrides Time.Time for itself.

			for (int i = 1; i < listObjects.length; i++)
			{
				go = listObjects[i] as GameObject;						// skip FrontEnd object (position 0)

				VCRRecordingController recorderComponent = go.AddComponent(typeof(VCRRecordingController)) as VCRRecordingController;
				// The id is the list index, so OnRecordFrame pushes into the matching
				// listFramesSlow slot.
				recorderComponent.SetObjId(i);
				recorderComponent.SetMinIntervalThreshold(fInterval);
			}
		}
		else				// PLAYBACK MODE
		{
			for (int i = 1; i < listObjects.length; i++)
			{
				go = listObjects[i] as GameObject;						// skip FrontEnd object (position 0)

				go.AddComponent(typeof(VCRPlaybackController));
			}

			// Convert all dynamic records to a perf-friendly multi-dimension array
			if (rdata != null)
			{
				if (listFramesSlow != null)		// NOTE: we don't have this if we're not recording
				{
					// Converts only when listFramesSlow survives from a recording in this session;
					// otherwise the supplied listFramesFast is used as is.
					CopySlowFramesToFast();
				}
			}
		}
	}

	//
	// Run
	//
	public static void VCR_Run()
	{
		Debug.Log("-- VCR_Run");

   		// Run
		bRunning = true;

		// The time this record started
		if (bRecordMode)
			rdata.fStartTime = Time.time;
		else
			fPlaybackStartTime = Time.time;
	}

	//
	// Rewind
	//
	public static void VCR_Rewind()
	{
		Debug.Log("-- VCR_Rewind");

		// Clear previous data arrays
		if (bRecordMode)		// RECORD MODE
		{
			// A new RecordingData replaces the previous one, so any reference held from
			// VCR_GetRData keeps the old recording.
			rdata						= new RecordingData();
			rdata.listCurFrameIdx		= null;
			listFramesSlow				= new UnityScript.Lang.Array();
			rdata.listPrevFrame			= null;

			for (int i = 0; i < listObjects.length; i++)
				listFramesSlow[i]		= new UnityScript.Lang.Array();

			// Get all controllers and make a first recording of data
			rdata.fStartTime = Time.time;
			// Starts at 1 to skip "FrontEnd"; recorders are added only later in VCR_Init_Finished,
			// so on the first rewind none are found.
			for(int i = 1; i < listObjects.length; i++)
			{
				GameObject go = listObjects[i] as GameObject;
				VCRRecordingController objCtrl = go.GetComponentInChildren(typeof(VCRRecordingController)) as VCRRecordingController;

				if (objCtrl)
					VCRManager.OnRecordFrame(objCtrl.GetObjId(), objCtrl.StoreCurrentFrame());
			}
		}
	}

	//
	// Stop! Cut dead all connections to controllers, which halts all recording OR playback.
	//
	public static void VCR_Stop()
	{
		Debug.Log("-- VCR_Stop");

		GameObject		go = null;

		bRunning = false;

		if (bRecordMode)		// RECORD MODE
		{
			foreach (object listed in listObjects)
			{
				// Cute way to type-cast
				go = listed as GameObject;

				// Destroy components
				if (go)
				{
					// Baffling: Unity/C# type-cast weirdness: must do "GetComponent(typeof(<component>))" to get the component back out!
					// c.f.: http://blogs.unity3d.com/2011/08/31/7-unity-scripting-api-cheat-sheet-unity-2-5-edition/
					foreach (Component c in go.GetComponentsInChildren(typeof(VCRRecordingController)))
						VCRRecordingController.Destroy(c, 0);
				}
			}
		}
		else					// PLAYBACK MODE
		{
			foreach (object listed in listObjects)
			{
				// Cute way to type-cast
				go = listed as GameObject;

				// Destroy components
				if (go)
				{
					foreach (Component c in go.GetComponentsInChildren(typeof(VCRPlaybackController)))
						VCRPlaybackController.Destroy(c, 0);
				}
			}
		}
	}

	//
	// Called by every recorder
	//
	public static void OnRecordFrame(int objId, RecordingFrame frame)
	{
   		// Frames arriving before VCR_Run or after VCR_Stop are dropped.
   		if (!bRunning)
   			return;

		if (rdata == null)													// Initialized in Rewind
			return;

		// Push the recording data for this object into the record list
		(listFramesSlow[objId] as UnityScript.Lang.Array).Push(frame);
	}

	// update
	public virtual void Update()
	{
		if (!bRunning)
			return;

		if (bRecordMode)
			return;

		if (rdata == null)
			return;

		//
		// PLAYBACK MODE... (Record mode handled above, in OnRecordFrame())
		//
		var gameTime = Time.fixedTime - fPlaybackStartTime + rdata.fStartTime;

		// This flag is turned OFF anytime a record in any object exceeds the game time.  Meaning we're not done yet.
		var isPlaybackDone = true;

        // Go through all objects with recordings (array of arrays)
        var objectFrameLists = rdata.listFramesFast;

        RecordingFrame[] objectFrames;
        UnityEngine.GameObject go;

        VCRPlaybackController playbackCtrl;
        int objIdx, frameIdx;

        // Init...
		RecordingFrame curFrame = null;
        RecordingFrame nextFrame = null;
        RecordingObject	recTag;

        // Objects are matched to recordings by index, so listObjects must be registered in the
        // same order as when recording.
        for (objIdx = 0; objIdx < objectFrameLists.Length; ++objIdx)
        {
            playbackCtrl		= null;
            objectFrames	= objectFrameLists[objIdx];
			go 		= listObjects[objIdx] as GameObject;

			// Grab the controller which controls each game object
            if (go)
            	playbackCtrl = go.GetComponent(typeof(VCRPlaybackController)) as VCRPlaybackController;

			// Go to the recorder position
			while (true)
			{
				frameIdx = rdata.listCurFrameIdx[objIdx];

				if (frameIdx >= objectFrames.Length)			// boundary check
					break;

				curFrame = objectFrames[frameIdx];
			// nextFrame is the following frame (null at the end), which the controller can use to move
			// between the two samples.
			nextFrame = (frameIdx+1) >= objectFrames.Length ? null : objectFrames[frameIdx+1];

				// Ensure that none exceed the game time
				isPlaybackDone = false;

			// Every frame whose time has passed is applied in one Update, so a slow frame catches
			// up rather than lagging.
			if (curFrame.fTime <= gameTime)			// Is it time to play back yet?
			{
				// This playback went past the game time, so just apply it instantly but don't force update
				if (objIdx == 0)			// Zero is the FrontEnd object. Any events that happen there are MATERIAL! (like sounds, etc)
				{
					recTag = curFrame.eObject;

					if (recTag == RecordingObject.NS_COLLISIONAUDIO)
					{
						GameObject goTarget = GameObject.Find(curFrame.strTargetObject);
						CollisionAudio ca = null;

						if (goTarget)
						{
			            	ca = goTarget.GetComponentInChildren(typeof(CollisionAudio)) as CollisionAudio;
							if (ca)
								ca.PlaySound();
						}
					}
					else if (recTag == RecordingObject.NS_COLLISIONOSCILLATOR)
					{
						GameObject goTarget = GameObject.Find(curFrame.strTargetObject);
						CollisionOscillator colOsc = null;

						if (goTarget)
						{
							colOsc = goTarget.GetComponentInChildren(typeof(CollisionOscillator)) as CollisionOscillator;
							if (colOsc)
								colOsc.Activate();
						}
					}
					else if (recTag == RecordingObject.NS_SPRITEANIMATOR)
					{
						GameObject goTarget = GameObject.Find(curFrame.strTargetObject);
						SpriteSheetMapAnimation animator = null;

						if (goTarget)
						{
							 animator = goTarget.GetComponentInChildren(typeof(SpriteSheetMapAnimation)) as SpriteSheetMapAnimation;
							if (animator && curFrame.strAnimName != null)
	         					animator.PlayAnimationByName(curFrame.strAnimName);
						}
					}
				}
				else	// normal movement through standard recorder
				{
					// Call the controller to move the object around
					playbackCtrl.UpdateFrame(curFrame, nextFrame);

				}

				// store prev frame
				rdata.listPrevFrame[objIdx] = curFrame;

				// Increment the play count
				rdata.listCurFrameIdx[objIdx] += 1;

			}
				else
				{	// haven't gotten to the first record or in between an interval yet...wait...
					// Any object still waiting keeps isPlaybackDone false; playback ends only when
					// every object has used all its frames.
					break;
			}
		}
		}

		//
		// "FrontEnd" timer hit zero... Time to STOP !
		//
		if (isPlaybackDone)
		{
			// Essentially Stop! but there are some things to finish that Stop doesn't do, like notify VCR Overlay
			VCR_Stop();

			if (goReceiver != null)							// notify receiver when it's finished
				goReceiver.SendMessage("OnVCRFinished");
		}

	}

	// static query
	public static bool IsPlaybackMode()		{ if (VCRMode == VCRINITMODE.PLAY) return(true); else return(false); }
	/// <summary>
	/// These read VCRMode, which is separate from bRecordMode used internally by the manager.
	/// </summary>
	public static bool IsRecordMode()		{ if (VCRMode == VCRINITMODE.RECORD) return(true); else return(false); }
}
