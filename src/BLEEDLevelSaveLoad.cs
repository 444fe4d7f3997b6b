/*
 * Runs an in-game level editor with a test-play mode on Unity. Editor objects are cloned from
 * prefabs under GamePrefabs and tracked in _PlacedObjects. BLEEDXML writes and reads them as a
 * UserData layout holding each object's name, position, rotation, scale and parameters. Play saves
 * the layout to a temp file, destroys the editor objects, rebuilds the file as play objects with
 * the player, the optional twin and the core prefabs, and starts the VCR. Edit dumps the play
 * objects, restores the editor camera and helpers, and reloads the temp file. Leaving play adds
 * the elapsed time to each ad's PlayerPrefs total while its display flag is set, then clears the
 * flags.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class BLEEDLevelSaveLoad : MonoBehaviour
{
    /// <summary>
    /// Whole seconds since startup when PlaySavedLevel began. DumpLevel subtracts it from the
    /// current real time to get the play time credited to ads. The int cast drops the fraction,
    /// e.g. 12.8 is stored as 12.
    /// </summary>
    public static int timeLevelWasLoaded;

    /// <summary>
    /// Chooses what OnGUI draws: EDIT shows File and Play, FILE adds the file buttons, LOAD shows
    /// the level list, SAVEAS shows the name field and PLAY shows only Edit. LevelSave also sets
    /// SAVEAS when it is given an empty name.
    /// </summary>
    public static UISTATE UIState = UISTATE.EDIT;

    /// <summary>
    /// Resources folder of the prefabs a layout is built from. CloneObject and ClonePlayObject load
    /// this folder plus the saved name, so saved names must match prefab names here.
    /// </summary>
    public static string _GamePrefabsPath = "GamePrefabs";

    /// <summary>
    /// Resources folder of objects that exist only in play, such as the play camera and the
    /// lighting prefab. They are never part of a saved layout.
    /// </summary>
    public static string _CorePrefabsPath = "CorePrefabs";

    /// <summary>
    /// Resources folder of editor helper prefabs, instantiated by CreateAllBLEEDObjects except the
    /// one named BLEEDInstance.
    /// </summary>
    public static string _BLEEDPrefabsPath = "BLEEDPrefabs";

    /// <summary>
    /// Lighting instance made by LoadInGameEditorLighting; DeleteInGameEditorLighting destroys it
    /// and nulls this reference.
    /// </summary>
    public static GameObject _InGameEditorLighting;

    /// <summary>
    /// Set by PlaySavedLevel only when there is no editor camera. DumpLevel re-enables it through
    /// this field, because Camera.main stops returning a disabled camera.
    /// </summary>
    private static Camera mainCamera;

    private static string _data;

    /// <summary>
    /// Screen rectangles of the File menu buttons, stacked under the File button at x 10.
    /// </summary>
    private static Rect _New = new Rect(10, 30, 100, 20);

    private static Rect _Load = new Rect(10, 50, 100, 20);

    private static Rect _Save = new Rect(10, 75, 100, 20);

    private static Rect _SaveAs = new Rect(10, 95, 100, 20);

    private static Rect _Settings = new Rect(10, 120, 100, 20);

    /// <summary>
    /// Editor instances of the current layout in creation order. LevelSave walks this list, so an
    /// object missing from it is not saved.
    /// </summary>
    public static Array _PlacedObjects = new Array();

    /// <summary>
    /// Objects that exist only during play: the rebuilt layout and the core prefabs. DumpLevel
    /// destroys each one and then replaces the list.
    /// </summary>
    public static Array _PlayObjects = new Array();

    /// <summary>
    /// Editor helper instances. They are destroyed when play starts and recreated by UnplayLevel.
    /// </summary>
    public static Array _BLEEDObjects = new Array();

    /// <summary>
    /// The initializers resolve the paths when the class loads, and Awake resolves them again.
    /// </summary>
    public static string _DataPath = BLEEDIO.GetReadOnlyPath("LevelData/");	// Stream assets and map resources - read-only
    public static string _UserPath = BLEEDIO.GetReadWritePath("LevelData/");	// user data files

    /// <summary>
    /// Current level name without extension. While it is empty the layout has never been named, so
    /// Save redirects to Save As.
    /// </summary>
    private static string _FileName = string.Empty;

    /// <summary>
    /// Text in the Save As field. It becomes _FileName only when Save is pressed with a non-empty
    /// value.
    /// </summary>
    private static string _NewFileName = string.Empty;

    /// <summary>
    /// Scratch level that carries the layout across Play and Edit. ListLevelFiles hides it from the
    /// Load list.
    /// </summary>
    private static string _TempFileName = "BLEEDTempData";

    /// <summary>
    /// False while a level is played and true in the editor. PlaySavedLevel and UnplayLevel set it.
    /// </summary>
    public static bool _editMode = true;

    /// <summary>
    /// Level names shown in the Load grid, refreshed each time Load is pressed.
    /// </summary>
    private static Array _LevelFilenames = new Array();

    private static Vector2 scrollViewVector = Vector2.zero;

    /// <summary>
    /// Selected row of the Load grid, where -1 means none. It is reset to -1 before the list opens,
    /// so the previous pick does not load again at once.
    /// </summary>
    private static int selectionGridInt = -1;

    /// <summary>
    /// Layout last read or written. DeleteAllPlacedObjects and DumpLevel reset it to an empty
    /// UserData.
    /// </summary>
    private static UserData myData = new UserData();

    private static Vector3 VPosition;

    /// <summary>
    /// Returns the live list, not a copy, so callers see and change the same Array.
    /// DeleteAllPlacedObjects and DumpLevel replace rather than clear their lists, so a reference
    /// held across them goes stale.
    /// </summary>
    public static Array GetPlacedObjectArrayByRef()
    {
        return _PlacedObjects;
    }

    /// <summary>
    /// Moves the main camera to x -7, y -7, creates the editor helpers and reloads the temp layout,
    /// so the last played layout reappears on start. Each axis is read, changed and written back
    /// because Transform.position returns a copy.
    /// </summary>
    public virtual void  Awake()
    {
        Debug.Log("AppPath: " + Application.dataPath);
        Debug.Log("ReadWritePath: " + BLEEDIO.GetReadWritePath(""));
        Debug.Log("ReadOnlyPath: " + BLEEDIO.GetReadOnlyPath(""));

        _DataPath = BLEEDIO.GetReadOnlyPath("LevelData/");	// Stream assets and map resources - read-only
        _UserPath = BLEEDIO.GetReadWritePath("LevelData/");	// user data files
        Vector3 tempPos = Camera.main.transform.position;
        tempPos.x = -7;
        Camera.main.transform.position = tempPos;
        tempPos = Camera.main.transform.position;
        tempPos.y = -7;
        Camera.main.transform.position = tempPos;


        // Helpers are created before the layout loads. LevelLoad's result is ignored, so a read
        // that yields no layout simply leaves the editor empty.
        CreateAllBLEEDObjects();
        LevelLoad(_TempFileName, _UserPath);
        DPGame.LoadGameInfo();

    }

    public virtual void  Update()
    {
	}

    /// <summary>
    /// The file menu: New, Load from the list of saved levels, Save, Save As with a name field, and
    /// Play, which test-plays the layout until Edit brings the editor back.
    /// </summary>
    public virtual void OnGUI()
    {
        // In play only Edit is drawn. The early return keeps the editor menu hidden until
        // UnplayLevel has rebuilt the editor.
        if (UIState == UISTATE.PLAY)
        {
            if (GUI.Button(new Rect(10, 10, 100, 20), "Edit"))
            {
                UIState = UISTATE.EDIT;
                UnplayLevel();
            }
            return;
        }
        // File toggles EDIT and FILE. From LOAD or SAVEAS it also returns to EDIT, which closes
        // that panel.
        if (GUI.Button(new Rect(10, 10, 100, 20), "File"))
            UIState = (UIState == UISTATE.EDIT) ? UISTATE.FILE : UISTATE.EDIT;
        if (GUI.Button(new Rect(120, 10, 100, 20), "Play"))
        {
            UIState = UISTATE.PLAY;
            // PlayLevel saves the layout to the temp file before clearing it, which is what lets
            // Edit bring it back.
            PlayLevel(VCRINITMODE.RECORD);
        }
        if (UIState == UISTATE.FILE)
        {
            if (GUI.Button(_New, "New"))
            {
                // New clears the layout and forgets the name, so the next Save goes through Save
                // As.
                DeleteAllPlacedObjects();
                _FileName = string.Empty;
                UIState = UISTATE.EDIT;
            }
            if (GUI.Button(_Load, "Load"))
            {
                _LevelFilenames = ListLevelFiles(_UserPath);
                selectionGridInt = -1;
                UIState = UISTATE.LOAD;
            }
            if (GUI.Button(_Save, "Save"))
            {
                // With no name yet, LevelSave switches to the save-as state.
                UIState = UISTATE.EDIT;
                LevelSave(_FileName, _UserPath);
            }
            if (GUI.Button(_SaveAs, "Save As"))
            {
                // Save As starts from the current name, so an edit of it makes a variant.
                _NewFileName = _FileName;
                UIState = UISTATE.SAVEAS;
            }
        }
        else if (UIState == UISTATE.LOAD)
        {
            // The content is 25 pixels per level name, e.g. 10 names make 250 pixels inside the
            // 200 pixel view, which then scrolls.
            scrollViewVector = GUI.BeginScrollView(new Rect(10, 30, 200, 200), scrollViewVector, new Rect(0, 0, 180, _LevelFilenames.length * 25));
            selectionGridInt = GUI.SelectionGrid(new Rect(0, 0, 180, _LevelFilenames.length * 25), selectionGridInt, _LevelFilenames.ToBuiltin(typeof(string)) as string[], 1);
            GUI.EndScrollView();
            // A pick loads at once. The grid keeps returning that index, and switching to EDIT is
            // what stops it from loading again on the next frame.
            if (selectionGridInt >= 0)
            {
                _FileName = _LevelFilenames[selectionGridInt] as string;
                LevelLoad(_FileName, _UserPath);
                UIState = UISTATE.EDIT;
            }
        }
        else if (UIState == UISTATE.SAVEAS)
        {
            _NewFileName = GUI.TextField(new Rect(10, 30, 200, 20), _NewFileName);
            // Save is ignored while the name is empty, which keeps LevelSave from bouncing
            // straight back to SAVEAS.
            if (GUI.Button(new Rect(10, 55, 100, 20), "Save") && _NewFileName.Length > 0)
            {
                _FileName = _NewFileName;
                LevelSave(_FileName, _UserPath);
                UIState = UISTATE.EDIT;
            }
        }
    }

    // SAVING LOAD / NEW OPTIONS:
    public static int MakeNamesUnique(GameObject obj, int idx)
    {
        obj.name = obj.name + "_" + (idx++);
        IEnumerator E1 = obj.transform.GetEnumerator();
        while (E1.MoveNext())
        {
            // The Transform enumerates only direct children; the recursion reaches the deeper
            // levels.
            Transform child = E1.Current as Transform;

            idx = MakeNamesUnique(child.gameObject, idx);
        }
        return idx;
    }

    /// <summary>
    /// Tears the running level down with VCR data cleared, then replays the temp file in record
    /// mode. This depends on the temp file written when Play was pressed.
    /// </summary>
    public static void RestartTempLevel()
    {
        DumpLevel(true);
        PlaySavedLevel(_TempFileName, _UserPath, VCRINITMODE.RECORD);
    }

    /// <summary>
    /// The layout is saved before the editor objects are destroyed, because LevelSave reads them
    /// from _PlacedObjects. The level is then rebuilt from that file as play objects.
    /// </summary>
    public static void PlayLevel(VCRINITMODE playbackMode)
    {
        BLEEDPrefabSelection.Hide();

        LevelSave(_TempFileName, _UserPath);		// save off a temp copy
		
        DeleteAllPlacedObjects();
        DeleteAllBLEEDObjects();

        // Test mode is started before the level is built, which reads the current player's
        // character and ball from ScoreKeeper.
        ScoreKeeper.StartGame(GameModeEnum.Test);

        PlaySavedLevel(_TempFileName, _UserPath, playbackMode);

        // Input is enabled only after the level and the VCR are set up.
        ScoreKeeper.SetInputEnabled(true);
    }

    /// <summary>
    /// Builds a playable level from a saved layout. Each entry is cloned as a play object with
    /// physics asleep, animations removed and shadows off, and is registered with the VCR. The
    /// player and the optional twin are then placed at their spawn markers and the core prefabs are
    /// added. Finally the editor camera is swapped for the play camera.
    /// </summary>
    public static void PlaySavedLevel(string filename, string filepath, VCRINITMODE playbackMode)
    {
        GameObject obj = null;
        GameObject player = null;
        Player playerPad = null;
        UnityEngine.Object[] loadObjects;

        // Start time for the play duration that DumpLevel credits to ads.
        timeLevelWasLoaded = (int)Time.realtimeSinceStartup;

        // Assets left unused by the editor session are released before the level is built.
        Resources.UnloadUnusedAssets();
        GC.Collect();

        BLEEDUndo.Init();

        _editMode = false;

        VCRManager.VCRMode = playbackMode;
        // RECORD starts a fresh recording with 1f / 10f, i.e. 0.1. Every other mode, PAUSE
        // included, takes the playback branch with the stored VCR data.
        if (playbackMode == VCRINITMODE.RECORD)
        {
            VCRManager.VCR_Init_RecordMode(1f / 10f);
        }
        else
        {
            GameObject FrontEndObject = GameObject.Find("FrontEnd");
            VCRManager.VCR_Init_PlayMode(VCRManager.VCR_GetRData(), FrontEndObject);
        }

        // This reads the same UserData format LevelSave writes. ClonePlayObject keeps every
        // component and adds no drag scripts, unlike the editor clones.
        myData = (BLEEDXML.ReadObjectFromXML(myData, filepath, filename) as UserData);
        int nameIndex = 0;
        foreach (var prefabData in myData._layout)
        {
            obj = ClonePlayObject(prefabData.name, prefabData.pos, prefabData.rotation);
            obj.transform.localScale = prefabData.scale;
            // Parameters are applied after scale, each by name, once as a number and once as a
            // string.
            if (prefabData.@params != null && prefabData.@params.Length > 0)
            {
                foreach (var param in prefabData.@params)
                {
                    BLEEDParameters.SetValueByName(obj, param.name, param.value);
                    BLEEDParameters.SetStringValueByName(obj, param.name, param.stringValue);
                }
            }
            // make sure everything is stopped
            {
                Rigidbody rbody = null;
                // Rigidbodies on the object and its children are put to sleep so the level starts
                // at rest.
                object[] components = obj.GetComponentsInChildren(typeof(Rigidbody));
                foreach (var component in components)
                {
                    rbody = (Rigidbody)component;
                    rbody.Sleep();
                }
            }
            // allright, now we're gonna haveeeeeeeeee to removed animations
            {
                Animation anim = null;
                // Animation components on each clone are destroyed; Destroy takes effect at the
                // end of the frame.
                object[] components = obj.GetComponentsInChildren(typeof(Animation));
                foreach (var component in components)
                {
                    anim = (Animation)component;
                    Destroy(anim);
                }
            }

            // Definitely need to remove all shadows.
            // Shadows are expensive.
            {
                MeshRenderer rend = null;
                object[] components = obj.GetComponentsInChildren(typeof(MeshRenderer));
                foreach (var component in components)
                {
                    rend = (MeshRenderer)component;
                    rend.castShadows = false;
                    rend.receiveShadows = false;
                }
            }

            // Each layout object is registered with the VCR, spawn markers included.
            VCRManager.VCR_Init_RegisterGameObject(obj);

            // Spawn markers and the two boundary objects keep their prefab names, because the
            // search below and LoadInGameEditorLighting find them by exact name. Each other object
            // gets a numbered suffix that carries on across objects, e.g. a first prop Rock with
            // one child becomes Rock_0 with child_1, and the next prop gets _2.
            if (obj.name != "Spawn_Character" &&
               obj.name != "InGameEditor_SpawnCharacter" &&
               obj.name != "InGameEditor_SpawnCharacter_Rowan" &&
               obj.name != "InGameEditor_SpawnCharacter_Ellis" &&
               obj.name != "InGameEditor_SpawnCharacter_Milo" &&
               obj.name != "InGameEditor_SpawnCharacter_Jasper" &&
               obj.name != "InGameEditor_SpawnCharacter_Felix" &&
               obj.name != "InGameEditor_SpawnCharacter_Panda" &&
               obj.name != "InGameEditor_SpawnCharacter_Quincy" &&
               obj.name != "Spawn_Character2" &&
               obj.name != "InGameEditor_SpawnCharacterTwin" &&
               obj.name != "Spawn_Character Flipped" &&
               obj.name != "Spawn_Character2 Flipped" &&
               obj.name != "Spawn_Character_Oscillate" &&
               obj.name != "Spawn_Character2_Oscillate" &&
               obj.name != "Spawn_Character Flipped_Oscillate" &&
               obj.name != "Spawn_Character2 Flipped_Oscillate" &&
               obj.name != "Boundary_Level" &&
               obj.name != "Boundary_Camera")
                nameIndex = MakeNamesUnique(obj, nameIndex);
        }

        {

            //	Get the current player's info
            playerPad = null;
			
			// In multiplayer playback the other player's slot is used (1 - current, so 0 and 1
			// swap). Otherwise the current player's character and ball are used.
			if(ScoreKeeper.gameMode == GameModeEnum.Multiplayer && playbackMode == VCRINITMODE.PLAY)
		    	playerPad = ScoreKeeper.playerScoreArray[1 - ScoreKeeper.currentPlayerIndex] as Player;
			else
		    	playerPad = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;
			
			//	Create the player
            DPGame.pauseWhileShooting = false;
            // The first marker found in this fixed order becomes the player's spawn point. Only
            // the oscillating variants turn pauseWhileShooting on.
            player = GameObject.Find("Spawn_Character");
            if (player == null)
                player = GameObject.Find("InGameEditor_SpawnCharacter");
            if (player == null)
                player = GameObject.Find("InGameEditor_SpawnCharacter_Rowan");
            if (player == null)
                player = GameObject.Find("InGameEditor_SpawnCharacter_Ellis");
            if (player == null)
                player = GameObject.Find("InGameEditor_SpawnCharacter_Milo");
            if (player == null)
                player = GameObject.Find("InGameEditor_SpawnCharacter_Jasper");
            if (player == null)
                player = GameObject.Find("InGameEditor_SpawnCharacter_Felix");
            if (player == null)
                player = GameObject.Find("InGameEditor_SpawnCharacter_Panda");
            if (player == null)
                player = GameObject.Find("InGameEditor_SpawnCharacter_Quincy");
            if (player == null)
                player = GameObject.Find("InGameEditor_SpawnCharacter_Twin");
            if (player == null)
                player = GameObject.Find("Spawn_Character Flipped");
            if (player == null)
			{
                player = GameObject.Find("Spawn_Character_Oscillate");
                if (player == null)
                    player = GameObject.Find("Spawn_Character Flipped_Oscillate");
                if (player != null)
                    DPGame.pauseWhileShooting = true;
            }

            Vector3 spawnPosition = player.transform.position;
            // z is set to 0.1 on the marker before the character is created there.
            spawnPosition.z = 0.1f;
            player.transform.position = spawnPosition;
			
            SpawnPoint spawnPoint = player.GetComponent(typeof(SpawnPoint)) as SpawnPoint;
            // The player's character and ball types index the info tables in DPGame.
            CharacterInfo characterInfo = DPGame.info.characterInfoArray[playerPad.characterType] as CharacterInfo;
            BallInfo ballInfo = DPGame.info.ballInfoArray[playerPad.ballType] as BallInfo;
            {
                // The spawn point creates the character with its ball. The controller is stored in
                // DPGame and given its spawn point.
                GameObject playerObj = spawnPoint.CreateCharacterAndBall(characterInfo.prefabName, ballInfo.prefabName);
                DPGame.scrCharacter = playerObj.GetComponent(typeof(DudeCharacterController)) as DudeCharacterController;
                DPGame.scrCharacter.SetSpawnPoint(spawnPoint);
            }

            //	Create the twin player
            GameObject player2 = GameObject.Find("Spawn_Character2");
            if (player2 == null)
                player2 = GameObject.Find("InGameEditor_SpawnCharacterTwin");
            if (player2 == null)
                player2 = GameObject.Find("Spawn_Character2 Flipped");
            if (player2 == null)
			{
                player2 = GameObject.Find("Spawn_Character2_Oscillate");
                if (player2 == null)
                    player2 = GameObject.Find("Spawn_Character2 Flipped_Oscillate");
                if (player2 != null)
                    DPGame.pauseWhileShooting = true;
            }

            if (player2)
            {
                if (characterInfo.twinPrefabName == null || characterInfo.twinPrefabName != string.Empty)
                {
                    Vector3 spawnPosition2 = player2.transform.position;
                    spawnPosition2.z = 0.1f;
                    player2.transform.position = spawnPosition2;
					
                    SpawnPoint spawnPoint2 = player2.GetComponent(typeof(SpawnPoint)) as SpawnPoint;
                    GameObject player2Obj = spawnPoint2.CreateCharacterAndBall(characterInfo.twinPrefabName, ballInfo.prefabName);
                    DPGame.scrCharacter2 = player2Obj.GetComponent(typeof(DudeCharacterController)) as DudeCharacterController;
                    DPGame.scrCharacter2.SetSpawnPoint(spawnPoint2);
                }
                // The twin marker's renderer is hidden whether or not a twin character was
                // created.
                Renderer rend2 = player2.GetComponent(typeof(Renderer)) as Renderer;
                rend2.enabled = false; // crowd player is invisible
            }
            else
			{
                DPGame.scrCharacter2 = null;
			}

            // The ball comes from the main character and is registered with the VCR after the
            // layout objects.
            DPGame.basketball = DPGame.scrCharacter.GetBallObject();
            VCRManager.VCR_Init_RegisterGameObject(DPGame.basketball);

            // deactivate the player play preview
            Renderer rend = player.GetComponent(typeof(Renderer)) as Renderer;
            rend.enabled = false;


            // now try to read and create all the core performance play objects
            // Basically everything that is not part of the level and should not
            // be editable, including camera and game effects that don't appear during editing
            GameObject go = null;
            // Core prefabs are created in two passes: PlayCamera first, so it can target the ball,
            // then every other core prefab. Each keeps its prefab name and goes into _PlayObjects.
            loadObjects = Resources.LoadAll(_CorePrefabsPath, typeof(GameObject));
            foreach (var loadObject in loadObjects)
            {
                go = (GameObject)loadObject;
                if (go.name == "PlayCamera")
                {
                    // Create a camera
                    obj = (GameObject)UnityEngine.Object.Instantiate(go, go.transform.position, go.transform.rotation);
                    if (obj)
                    {
                        obj.name = go.name;
                        _PlayObjects.Push(obj);
                        CameraScrolling camScript = obj.GetComponent(typeof(CameraScrolling)) as CameraScrolling;
                        if (camScript)
                            camScript.SetTarget(DPGame.basketball.transform); // let camera know where to focus
                    }
                }
            }
            foreach (var loadObject in loadObjects)
            {
                go = (GameObject)loadObject;
                if (go.name != "PlayCamera")
                {
                    // Create all other core objects
                    obj = (GameObject)UnityEngine.Object.Instantiate(go, go.transform.position, go.transform.rotation);
                    if (obj)
                    {
                        obj.name = go.name;

                        _PlayObjects.Push(obj);
                    }
                }
            }

            // Pause the builder camera
            AudioListener audioListener = null;
            // Only one camera is paused: the editor camera when present, or else the main camera,
            // which is kept in mainCamera for DumpLevel. Its AudioListener is turned off too,
            // leaving listening to the play objects.
            if (BLEEDEditorCamera.BLEEDCamera)
            {
                BLEEDEditorCamera.BLEEDCamera.enabled = false;
                audioListener = BLEEDEditorCamera.BLEEDCamera.GetComponent(typeof(AudioListener)) as AudioListener;
            }
            else
            {
                if (Camera.main)
                {
                    mainCamera = Camera.main;
                    Camera.main.enabled = false;
                    audioListener = mainCamera.GetComponent(typeof(AudioListener)) as AudioListener;
                }
            }
            if (audioListener)
                audioListener.enabled = false;
        }

        // Registration is closed before the VCR runs. With PAUSE the VCR is set up but not
        // started.
        VCRManager.VCR_Init_Finished();

        if (playbackMode != VCRINITMODE.PAUSE)
            VCRManager.VCR_Run();

    }

    /// <summary>
    /// Ends play. It re-enables whichever camera PlaySavedLevel paused and can clear VCR data. It
    /// destroys both characters and every play object, resets the layout data, and credits the play
    /// time to each flagged ad before clearing the flags. It does not recreate editor objects;
    /// UnplayLevel and RestartTempLevel do their own rebuild after it.
    /// </summary>
    public static void DumpLevel(bool clearVCR)
    {
        {

            ScoreKeeper.ResetLastUsedColliderId();		// reset collider id back to 0
			
            AudioListener audioListener = null;
            if (BLEEDEditorCamera.BLEEDCamera)
            {
                BLEEDEditorCamera.BLEEDCamera.enabled = true;
                audioListener = BLEEDEditorCamera.BLEEDCamera.GetComponent(typeof(AudioListener)) as AudioListener;
            }
            else
                if (mainCamera)
                {
                    mainCamera.enabled = true;
                    audioListener = mainCamera.GetComponent(typeof(AudioListener)) as AudioListener;
                }
                else
				{
                    Debug.Log("CAN'T REENABLE MAIN CAMERA. IT IS NULL!");
				}

            if (audioListener)
                audioListener.enabled = true;

            if (clearVCR)
                VCRManager.VCR_ClearAll();

            // OnDestroy is called directly, because Destroy only removes the object at the end of
            // the frame.
            if (DPGame.scrCharacter)
            {
                DPGame.scrCharacter.OnDestroy();
                UnityEngine.Object.Destroy(DPGame.scrCharacter.gameObject);
            }
            DPGame.basketball = null;
            DPGame.scrCharacter = null;

            if (DPGame.scrCharacter2) // twin/decoy
            {
                DPGame.scrCharacter2.OnDestroy();
                UnityEngine.Object.Destroy(DPGame.scrCharacter2.gameObject);
                DPGame.scrCharacter2 = null;
            }

            BLEEDUndo.Init();

            float playTime;

            // Play objects are renamed and deactivated before the deferred Destroy.
            // GameObject.Find only finds active objects, so a search made straight after, like
            // RestartTempLevel's spawn marker lookup, cannot return them.
            foreach (var obj in _PlayObjects.ToBuiltin(typeof(GameObject)) as GameObject[])
            {
                if (obj)
                {
                    obj.name = "deleted";
                    obj.SendMessage("OnDestroy", null, SendMessageOptions.DontRequireReceiver);
                    obj.SetActiveRecursively(false);
                    Destroy(obj);						// remove all of the objects
                }
            }
            // A new Array replaces the list instead of clearing it.
            _PlayObjects = new Array();
            myData = new UserData();

            // Play time is real time now minus the truncated start, e.g. 47.6 - 12 = 35.6, passed
            // on as 35.
            playTime = Time.realtimeSinceStartup - timeLevelWasLoaded;

            Debug.Log("INCREMENTING AD TIMES!!!");
			
            // Each listed ad gets the same duration. IncrementAdTime adds it only to variants
            // whose display flag is set.
            IncrementAdTime("DP_bckyrd_ad_shed_a_34x59", (int)playTime);
            IncrementAdTime("DP_bckyrd_ad_sign_a_51x51", (int)playTime);
            IncrementAdTime("DP_bckyrd_ad_bench_a_109x21", (int)playTime);
            IncrementAdTime("DP_bckyrd_ad_plane_a_245x37", (int)playTime);

            IncrementAdTime("DP_cmp_ad_sign_a_142x29", (int)playTime);
            IncrementAdTime("DP_cmp_ad_playset_a_57x48", (int)playTime);
            IncrementAdTime("DP_cmp_ad_bouy_a_93x54.png", (int)playTime);

            IncrementAdTime("DP_rnch_ad_blimp_a_181x47.png", (int)playTime);
            IncrementAdTime("DP_rnch_ad_hunting_blind_a_38x23", (int)playTime);
            IncrementAdTime("DP_rnch_ad_metal_shed_a_30x47", (int)playTime);
            IncrementAdTime("DP_rnch_ad_water_tower_a_36x54", (int)playTime);

            IncrementAdTime("DP_cmp_ad_lightpole_a_56x143", (int)playTime);

            IncrementAdTime("RR_load_iPad", (int)playTime);
            IncrementAdTime("RR_load_iPhone", (int)playTime);
            IncrementAdTime("RR_perfect_ipad", (int)playTime);
            IncrementAdTime("RR_perfect_iphone", (int)playTime);
            IncrementAdTime("RR_signup_ipad_alt", (int)playTime);
            IncrementAdTime("RR_signup_iphone_alt", (int)playTime);

			
            // Flags are cleared after crediting, so the next session counts only ads flagged
            // during it.
            ClearAdDisplayed("DP_bckyrd_ad_shed_a_34x59");
            ClearAdDisplayed("DP_bckyrd_ad_sign_a_51x51");
            ClearAdDisplayed("DP_bckyrd_ad_bench_a_109x21");
            ClearAdDisplayed("DP_bckyrd_ad_plane_a_245x37");

            ClearAdDisplayed("DP_cmp_ad_sign_a_142x29");
            ClearAdDisplayed("DP_cmp_ad_playset_a_57x48");
            ClearAdDisplayed("DP_cmp_ad_bouy_a_93x54.png");

            ClearAdDisplayed("DP_rnch_ad_blimp_a_181x47.png");
            ClearAdDisplayed("DP_rnch_ad_hunting_blind_a_38x23");
            ClearAdDisplayed("DP_rnch_ad_metal_shed_a_30x47");
            ClearAdDisplayed("DP_rnch_ad_water_tower_a_36x54");

            ClearAdDisplayed("DP_cmp_ad_lightpole_a_56x143");

            ClearAdDisplayed("RR_load_iPad");
            ClearAdDisplayed("RR_load_iPhone");
            ClearAdDisplayed("RR_perfect_ipad");
            ClearAdDisplayed("RR_perfect_iphone");
            ClearAdDisplayed("RR_signup_ipad_alt");
            ClearAdDisplayed("RR_signup_iphone_alt");
			
            {
                // Assets freed by destroying the play objects are released here.
                Resources.UnloadUnusedAssets();
                GC.Collect();
            }
        }
    }

    /// <summary>
    /// Returns from play to the editor. The editor camera is enabled, the play level dumped, the
    /// helpers recreated and the temp layout saved at Play loaded again.
    /// BLEEDEditorCamera.BLEEDCamera is used directly here, so it must exist.
    /// </summary>
    public static void UnplayLevel()
    {
		
        _editMode = true;
        Debug.Log("Enabling editor camera");
        BLEEDEditorCamera.BLEEDCamera.enabled = true;
        DumpLevel(true);
        CreateAllBLEEDObjects();
		
        LevelLoad(_TempFileName, _UserPath);
		
    }

    /// <summary>
    /// Destroys each editor instance, then starts a new list and UserData. Undo history is reset
    /// first, since undo blocks hold object references.
    /// </summary>
    public static void DeleteAllPlacedObjects()
    {
        BLEEDUndo.Init();
        foreach (var obj in _PlacedObjects.ToBuiltin(typeof(GameObject)) as GameObject[])
        {
            // Renaming keeps name lookups from matching the object until the deferred Destroy
            // runs.
            obj.name = "deleted";
            Destroy(obj);
        }
        _PlacedObjects = new Array();
        myData = new UserData();

    }

    /// <summary>
    /// Destroys the editor helpers and replaces their list when play starts.
    /// </summary>
    public static void DeleteAllBLEEDObjects()
    {
        foreach (var obj in _BLEEDObjects.ToBuiltin(typeof(GameObject)) as GameObject[])
        {
            obj.name = "deleted";
            UnityEngine.Object.Destroy(obj);
        }
        _BLEEDObjects = new Array();

    }

    /// <summary>
    /// Makes sure the main camera has a BLEEDEditorCamera, then instantiates each helper prefab
    /// except BLEEDInstance at the prefab's stored position and rotation. Each keeps the prefab
    /// name without Unity's clone suffix.
    /// </summary>
    public static void CreateAllBLEEDObjects()
    {
        GameObject prefab, obj;

        BLEEDEditorCamera editorCamera = Camera.main.GetComponent(typeof(BLEEDEditorCamera)) as BLEEDEditorCamera;

        if (!editorCamera)
            Camera.main.gameObject.AddComponent(typeof(BLEEDEditorCamera));

        foreach (var loadObject in Resources.LoadAll(_BLEEDPrefabsPath, typeof(GameObject)))
        {
            prefab = (GameObject)loadObject;
            if (prefab.name != "BLEEDInstance")
            {
                obj = (GameObject)UnityEngine.Object.Instantiate(prefab, prefab.transform.position,
                    prefab.transform.rotation);
                if (obj)
                {
                    obj.name = prefab.name;
                    _BLEEDObjects.Push(obj);
                }
            }
        }
    }

    /// <summary>
    /// An empty name saves nothing and opens Save As instead. Otherwise each placed object's world
    /// position, rotation, local scale, name and parameters are stored in list order, replacing
    /// myData's layout before it is written. The bare name works as a key because CloneObject gives
    /// editor instances their prefab name, which the clone methods load by.
    /// </summary>
    public static void LevelSave(string filename, string filepath)
    {
        Array layout;

        if (filename.Length == 0)
            UIState = UISTATE.SAVEAS;
        else
        {
            layout = new Array();
            PlacedPrefabData data;
            foreach (var placedObject in _PlacedObjects.ToBuiltin(typeof(GameObject)) as GameObject[])
            {
                data = new PlacedPrefabData();
                data.pos = placedObject.transform.position;
                data.name = placedObject.name;
                data.rotation = placedObject.transform.rotation;
                data.scale = placedObject.transform.localScale;
                data.@params = BLEEDParameters.GetParameters(placedObject);
                layout.Push(data);
            }

            myData._layout = layout.ToBuiltin(typeof(PlacedPrefabData)) as PlacedPrefabData[];
            BLEEDXML.WriteObjectToXML(myData, filepath, filename);

        }

    }

    /// <summary>
    /// Clears the layout and undo history, reads the file into myData and clones each entry as an
    /// editor object. It returns false when the read gives no data or no layout, leaving the editor
    /// empty. Entries whose prefab cannot be loaded are skipped, and the result is still true.
    /// </summary>
    public static bool LevelLoad(string filename, string filepath)
    {
        BLEEDUndo.Init();
        DeleteAllPlacedObjects();
        myData = BLEEDXML.ReadObjectFromXML(myData, filepath, filename) as UserData;
        if (myData != null && myData._layout != null)
        {
            GameObject obj;
            foreach (var data in myData._layout)
            {
                obj = CloneObject(data.name, data.pos, data.rotation);
                if (obj)
                {
                    obj.transform.localScale = data.scale;
                    if (data.@params != null && data.@params.Length > 0)
                    {
                        foreach (var param in data.@params)
                        {
                            BLEEDParameters.SetValueByName(obj, param.name, param.value);
                            BLEEDParameters.SetStringValueByName(obj, param.name, param.stringValue);
                        }
                    }
                }
            }

            return true;
        }

        return false;

    }

    /// <summary>
    /// Same steps as LevelLoad, except the XML is read through ReadObjectFromXMLEmbedded.
    /// </summary>
    public static bool LevelLoadEmbedded(string filename, string filepath)
    {
        BLEEDUndo.Init();
        DeleteAllPlacedObjects();
        myData = BLEEDXML.ReadObjectFromXMLEmbedded(myData, filepath, filename) as UserData;
        if (myData != null && myData._layout != null)
        {
            GameObject obj;
            foreach (var data in myData._layout)
            {
                obj = CloneObject(data.name, data.pos, data.rotation);
                if (obj)
                {
                    obj.transform.localScale = data.scale;
                    if (data.@params != null && data.@params.Length > 0)
                    {
                        foreach (var param in data.@params)
                        {
                            BLEEDParameters.SetValueByName(obj, param.name, param.value);
                            BLEEDParameters.SetStringValueByName(obj, param.name, param.stringValue);
                        }
                    }
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Creates an editable instance: it strips runtime behaviour, adds it to _PlacedObjects and
    /// makes it clickable. With no collider anywhere, AddCollidersOnRenderers adds some. Each
    /// collider then gets a BLEEDDragObject pointing at the root, with a root BoxCollider as a last
    /// resort. It returns null with a log line when the prefab is missing or cannot be
    /// instantiated.
    /// </summary>
    public static GameObject CloneObject(string prefabName, Vector3 position, Quaternion rotation)
    {
        GameObject obj = null;
        GameObject go = (GameObject)Resources.Load(_GamePrefabsPath + "/" + prefabName, typeof(GameObject));
        if (go)
        {
            obj = (GameObject)UnityEngine.Object.Instantiate(go, position, rotation);
            if (obj)
            {
                
				// Runtime components go before the collider search, so rigidbodies and joints do
				// not act on the editor copy.
				DeleteRuntimeComponents(obj);
                obj.name = go.name;
                _PlacedObjects.Push(obj);
                bool foundCollider = false;
                if (obj.GetComponentsInChildren(typeof(Collider)).Length == 0)
                    BLEEDPrefabSelection.AddCollidersOnRenderers(obj);
                foundCollider = SetScriptOnColliders(obj.transform, foundCollider, obj);
                if (!foundCollider)
                {
                    if (!obj.GetComponent(typeof(Collider)))
                        obj.AddComponent(typeof(BoxCollider));
                }
                // The root ends up with a BLEEDDragObject whose hostObject is itself, either from
                // SetScriptOnColliders or added here.
                BLEEDDragObject scriptRef = obj.GetComponent(typeof(BLEEDDragObject)) as BLEEDDragObject;
                if (!scriptRef)
                {
                    obj.AddComponent(typeof(BLEEDDragObject));
                    scriptRef = obj.GetComponent(typeof(BLEEDDragObject)) as BLEEDDragObject;
                    scriptRef.hostObject = obj;
                }
            }
            else
                Debug.Log("Can't instantiate object (" + prefabName + ")!");
        }
        else
            Debug.Log("Can't load prefab (" + prefabName + ")!");
        return obj;
    }

    /// <summary>
    /// Walks the hierarchy depth first and adds a BLEEDDragObject to each object that has a
    /// collider, pointing it at hostObject, so clicking any part selects the whole. The flag
    /// carries through the recursion and comes back true once any collider is found. For example, a
    /// root without a collider and one child with a collider returns true.
    /// </summary>
    public static bool SetScriptOnColliders(Transform tr, bool foundCollider, GameObject hostObject)
    {
        GameObject obj = tr.gameObject;
        Collider collider = obj.GetComponent(typeof(Collider)) as Collider;
        if (collider)
        {
            {
                obj.AddComponent(typeof(BLEEDDragObject));
                BLEEDDragObject scriptRef = obj.GetComponent(typeof(BLEEDDragObject)) as BLEEDDragObject;
                scriptRef.hostObject = hostObject;
            }
            foundCollider = true;
        }
        foreach (var C in tr.gameObject.transform)
        {
            Transform child = C as Transform;
            foundCollider = SetScriptOnColliders(child, foundCollider, hostObject);
        }
        return foundCollider;
    }

    /// <summary>
    /// Plain instance for play with all components kept. It goes into _PlayObjects for DumpLevel to
    /// destroy, and the method returns null with a log line on failure.
    /// </summary>
    public static GameObject ClonePlayObject(string prefabName, Vector3 position, Quaternion rotation)
    {
        GameObject obj = null;
        GameObject go = (GameObject)Resources.Load(_GamePrefabsPath + "/" + prefabName, typeof(GameObject));

        if (go)
        {
            obj = (GameObject)UnityEngine.Object.Instantiate(go, position, rotation);
            if (obj)
            {
                obj.name = go.name;
                _PlayObjects.Push(obj);
            }
            else
                Debug.Log("Can't instantiate object (" + prefabName + ")!");
        }
        else
            Debug.Log("Can't load prefab (" + prefabName + ")!");
        return obj;
    }

    /// <summary>
    /// Like ClonePlayObject but loads from the core prefab folder.
    /// </summary>
    public static GameObject CloneCoreObject(string prefabName, Vector3 position, Quaternion rotation)
    {
        GameObject obj = null;
        GameObject go = (GameObject)Resources.Load(_CorePrefabsPath + "/" + prefabName, typeof(GameObject));

        if (go)
        {
            obj = (GameObject)UnityEngine.Object.Instantiate(go, position, rotation);
            if (obj)
            {
                obj.name = go.name;
                _PlayObjects.Push(obj);
            }
            else
                Debug.Log("Can't instantiate object (" + prefabName + ")!");
        }
        else
            Debug.Log("Can't load prefab (" + prefabName + ")!");
        return obj;
    }


    /// <summary>
    /// Takes an object out of the layout without destroying it. It is removed from _PlacedObjects,
    /// deactivated with its children and stored in a DELETE undo block. Selection and dragging are
    /// cleared first, and an object not in the list is only logged.
    /// </summary>
    public static void DeleteObject(GameObject obj)
    {

        if (!obj)
            return;
        BLEEDUI.DeselectSelectedObject();
        BLEEDDragObject.draggedObject = null;

		
        // RemoveAt needs the index. The loop runs over a built-in copy, so the removal does not
        // disturb it, and it stops at the first match.
        int i = 0;
        foreach (var objInList in _PlacedObjects.ToBuiltin(typeof(GameObject)) as GameObject[])
        {

            if (objInList == obj)
            {
                _PlacedObjects.RemoveAt(i);
                obj.SetActiveRecursively(false);
                {
                    BLEEDUndoBlock action = new BLEEDUndoBlock();
                    action.type = UNDOTYPE.DELETE;
                    action.obj = obj;
                    BLEEDUndo.AddUndoBlock(action);
                }
                return;
            }
            ++i;
        }
        Debug.Log("Can't find object for deleting!");
    }

    /// <summary>
    /// Strips behaviour from an editor copy. Three passes destroy each Behaviour in the hierarchy
    /// except the four listed types, then AudioSources are destroyed, then every Joint and
    /// Rigidbody. Matching is by exact type, so subclasses of exempt types are destroyed. Colliders
    /// and renderers are not Behaviours, so they survive for CloneObject's collider search.
    /// </summary>
    public static void DeleteRuntimeComponents(GameObject obj)
    {
        Component checkedComponent = null;
		
        for(int pass = 0; pass < 3; pass++)
        {
            {
                IEnumerator E3 = obj.GetComponentsInChildren(typeof(Behaviour)).GetEnumerator();
                while (E3.MoveNext())
                {
                    Behaviour component = RuntimeServices.Coerce(E3.Current, typeof(Behaviour)) as Behaviour;
                    checkedComponent = component;
                    if (RuntimeServices.EqualityOperator(checkedComponent.GetType(), typeof(AudioSource)) == false &&
                       RuntimeServices.EqualityOperator(checkedComponent.GetType(), typeof(BLEEDParameters)) == false &&
                       RuntimeServices.EqualityOperator(checkedComponent.GetType(), typeof(SpriteSheetMap)) == false &&
                       RuntimeServices.EqualityOperator(checkedComponent.GetType(), typeof(ParallaxMover)) == false)
                        Destroy(checkedComponent);
                }
            }
        }
        // AudioSource is a Behaviour that the passes above kept; it is removed here on its own.
        IEnumerator E = obj.GetComponentsInChildren(typeof(Behaviour)).GetEnumerator();
        while (E.MoveNext())
        {
            Behaviour component = RuntimeServices.Coerce(E.Current, typeof(Behaviour)) as Behaviour;
            checkedComponent = component;
            if (RuntimeServices.EqualityOperator(checkedComponent.GetType(), typeof(AudioSource)) == true)
                Destroy(checkedComponent);
        }
        {
            // Joints and Rigidbodies are Components but not Behaviours, so the passes above miss
            // them and they need their own loops.
            IEnumerator E2 = obj.GetComponentsInChildren(typeof(Joint)).GetEnumerator();
            while (E2.MoveNext())
            {
                Component component = RuntimeServices.Coerce(E2.Current, typeof(Component)) as Component;
                checkedComponent = component;
                Destroy(checkedComponent);
            }
        }
        {
            IEnumerator E3 = obj.GetComponentsInChildren(typeof(Rigidbody)).GetEnumerator();
            while (E3.MoveNext())
            {
                Component component = RuntimeServices.Coerce(E3.Current, typeof(Component)) as Component;
                checkedComponent = component;
                Destroy(checkedComponent);
            }
        }
    }

    /// <summary>
    /// Increments the amount of time an ad has been displayed.
    /// </summary>
    /// <param name="adName">the ad name.</param>
    /// <param name="timeSinceLevelLoad">time in seconds an ad was displayed.</param>
    public static void IncrementAdTime(string adName, int timeSinceLevelLoad)
    {
        // Each ad has up to three variants, keyed by the name plus .png, _2.png and _3.png. For
        // each variant whose AdDisplayed value is non-zero the seconds are added to its AdTime
        // total, e.g. 120 stored plus 35 played gives 155. Unflagged variants are left alone.
        Boolean displayed = PlayerPrefs.GetInt("AdDisplayed:" + adName + ".png", 0) != 0;
        int playerPrefAdTime;

        // increment site in either the scrolling or stationary ad
        if (displayed)
        {
            playerPrefAdTime = PlayerPrefs.GetInt("AdTime:" + adName + ".png", 0);
            PlayerPrefs.SetInt("AdTime:" + adName + ".png", playerPrefAdTime + timeSinceLevelLoad);

            Debug.Log("==**== INCREMENTING AD TIME: adName=" + adName + ", time=" + (playerPrefAdTime + timeSinceLevelLoad));
        }

        // increment site in either the scrolling or stationary ad 2
        displayed = PlayerPrefs.GetInt("AdDisplayed:" + adName + "_2.png", 0) != 0;
        if (displayed)
        {
            playerPrefAdTime = PlayerPrefs.GetInt("AdTime:" + adName + "_2.png", 0);
            PlayerPrefs.SetInt("AdTime:" + adName + "_2.png", playerPrefAdTime + timeSinceLevelLoad);

            Debug.Log("==**== INCREMENTING AD TIME: adName=" + adName + "_2, time=" + (playerPrefAdTime + timeSinceLevelLoad));
        }

        // increment site in either the scrolling or stationary ad 3
        displayed = PlayerPrefs.GetInt("AdDisplayed:" + adName + "_3.png", 0) != 0;
        if (displayed)
        {
            playerPrefAdTime = PlayerPrefs.GetInt("AdTime:" + adName + "_3.png", 0);
            PlayerPrefs.SetInt("AdTime:" + adName + "_3.png", playerPrefAdTime + timeSinceLevelLoad);

            Debug.Log("==**== INCREMENTING AD TIME: adName=" + adName + "_3, time=" + (playerPrefAdTime + timeSinceLevelLoad));
        }
    }

    /// <summary>
    /// Deletes the display flags of all three variants, so IncrementAdTime adds nothing until they
    /// are set again. The time totals are kept.
    /// </summary>
    public static void ClearAdDisplayed(string adName)
    {
        PlayerPrefs.DeleteKey("AdDisplayed:" + adName + ".png");
        PlayerPrefs.DeleteKey("AdDisplayed:" + adName + "_2.png");
        PlayerPrefs.DeleteKey("AdDisplayed:" + adName + "_3.png");
    }

    /// <summary>
    /// Returns the level names in filepath: each .xml file with the extension removed, except the
    /// temp file. Directory.GetFiles throws if the folder does not exist.
    /// </summary>
    public virtual Array ListLevelFiles(string filepath)
    {
        string[] allFileNames = System.IO.Directory.GetFiles(filepath, "*.xml");
        Array levelNames = new Array();
        foreach (var path in allFileNames)
        {
            System.IO.FileInfo file = new System.IO.FileInfo(path);
            string fileName = file.Name.Replace(".xml", string.Empty);
            if (fileName != _TempFileName)
                levelNames.push(fileName);
        }
        return levelNames;
    }

    /// <summary>
    /// Reads a list of names from a text asset in Resources and splits it at each newline. A
    /// trailing newline gives an empty last entry.
    /// </summary>
    public virtual string[] ListLevelFilesEmbedded(string filepath)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(filepath + "/filelist.txt", typeof(TextAsset));
        string text = textAsset.text;
        return text.Split(new char[] { "\n"[0] });
    }

    public static void LoadInGameEditorLighting() // fetches the lighting prefab named BackyardLighting
    {
        Debug.Log("=== LoadingInGameEditorLighting");
        // Nothing is created unless a Boundary_Camera object is in the scene, since its parameters
        // set the light.
        GameObject LightingLevelSetter = GameObject.Find("Boundary_Camera");
        if (LightingLevelSetter)
        {
            foreach (var loadObject in Resources.LoadAll(_CorePrefabsPath, typeof(GameObject)))
            {
                GameObject lightObj = loadObject as GameObject;
                // The search stops at the first prefab with this name, whether or not
                // instantiation succeeds.
                if (lightObj.name == "BackyardLighting")
                {
                    Debug.Log("Loaded BackyardLighting!");
                    GameObject obj = (GameObject)UnityEngine.Object.Instantiate(lightObj, lightObj.transform.position, lightObj.transform.rotation);
                    if (obj)
                    {
                        Debug.Log("=== Found LightObj");
                        obj.name = lightObj.name;
                        _InGameEditorLighting = obj;

                        // The first Light among the instance's children is tinted.
                        var lightComponent = obj.GetComponentInChildren(typeof(Light)) as Light;
                        if (lightComponent && LightingLevelSetter)
                        {

                            Debug.Log("=== Found LightComponent");

                            // Colour parameters are divided by 255, so 255 gives 1.0 and 128 gives
                            // about 0.502. Alpha is fixed at 1 and Intensity is copied unchanged.
                            float newColor = BLEEDParameters.GetValueByName(LightingLevelSetter, "Light_R") / 255.0f;
                            // Color is a struct, so each channel is changed on a copy and written
                            // back.
                            Color lightColor = lightComponent.color;
                            lightColor.r = newColor;
                            lightComponent.color = lightColor;

                            newColor = BLEEDParameters.GetValueByName(LightingLevelSetter, "Light_G") / 255.0f;
                            lightColor = lightComponent.color;
                            lightColor.g = newColor;
                            lightComponent.color = lightColor;

                            newColor = BLEEDParameters.GetValueByName(LightingLevelSetter, "Light_B") / 255.0f;
                            lightColor = lightComponent.color;
                            lightColor.b = newColor;
                            lightComponent.color = lightColor;

                            newColor = 1.0f;
                            lightColor = lightComponent.color;
                            lightColor.a = newColor;
                            lightComponent.color = lightColor;

                            lightComponent.intensity = BLEEDParameters.GetValueByName(LightingLevelSetter, "Intensity");

                            Debug.Log("lightComponent intesity= " + lightComponent.intensity);
                        }

                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing without an instance. Renaming first keeps name lookups from matching it before
    /// the deferred Destroy.
    /// </summary>
    public static void DeleteInGameEditorLighting()
    {
        if (_InGameEditorLighting)
        {
            _InGameEditorLighting.name = "deleted";
            UnityEngine.Object.Destroy(_InGameEditorLighting);
            _InGameEditorLighting = null;
        }
    }

    /// <summary>
    /// When this component is destroyed, it clears the same ad flags as DumpLevel without crediting
    /// time. Flags set in an unfinished session are dropped.
    /// </summary>
    public virtual void  OnDestroy()
    {
        ClearAdDisplayed("DP_bckyrd_ad_shed_a_34x59");
        ClearAdDisplayed("DP_bckyrd_ad_sign_a_51x51");
        ClearAdDisplayed("DP_bckyrd_ad_bench_a_109x21");
        ClearAdDisplayed("DP_bckyrd_ad_plane_a_245x37");

        ClearAdDisplayed("DP_cmp_ad_sign_a_142x29");
        ClearAdDisplayed("DP_cmp_ad_playset_a_57x48");
        ClearAdDisplayed("DP_cmp_ad_bouy_a_93x54.png");

        ClearAdDisplayed("DP_rnch_ad_blimp_a_181x47.png");
        ClearAdDisplayed("DP_rnch_ad_hunting_blind_a_38x23");
        ClearAdDisplayed("DP_rnch_ad_metal_shed_a_30x47");
        ClearAdDisplayed("DP_rnch_ad_water_tower_a_36x54");

        ClearAdDisplayed("DP_cmp_ad_lightpole_a_56x143");

        ClearAdDisplayed("RR_load_iPad");
        ClearAdDisplayed("RR_load_iPhone");
        ClearAdDisplayed("RR_perfect_ipad");
        ClearAdDisplayed("RR_perfect_iphone");
        ClearAdDisplayed("RR_signup_ipad_alt");
        ClearAdDisplayed("RR_signup_iphone_alt");
    }
}
