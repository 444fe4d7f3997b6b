/*
 * Runs an in-game level editor. It loads a level's placed objects, offers new pieces in a
 * sideways-scrolling strip of prefab clones, and lets the user drag pieces inside an editable
 * area, stack them along z and drop them on a trash button to delete them. Start loads prefabs and
 * the level and builds the strip. OnGUI turns pointer input into scrolling, creation, dragging and
 * dropping, while Update animates strip inertia and runs frame-delayed highlight and shading.
 * Per-prefab counts, the basket and character flags and the selected object are shared by all
 * these paths, and quit or play saves the level before leaving.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameEditorUI : MonoBehaviour
{
    public Texture quitButtonTexture;
    public Texture saveButtonTexture;
    public Texture newButtonTexture;
    public Texture leftButtonTexture;
    public Texture rightButtonTexture;
    public Texture deleteButtonTexture;
    public Texture playButtonTexture;
    public Texture helpButtonTexture;
    public Texture continueButtonTexture;
    public Texture[] fontTextureArray;
    /// <summary>
    /// One slot per help page. OnGUI fills the current slot from Resources on demand and empties it
    /// when the page changes, so only the page being shown stays referenced.
    /// </summary>
    public Texture[] helpScreenTextureArray;
    public Texture cancelButtonTexture;
    public Texture trashButtonOpenTexture;
    public Texture trashButtonClosedTexture;

    /// <summary>
    /// Page shown in the help state, from 0 to helpScreenTextureArray.Length - 1. It is reset to 0
    /// whenever help is left.
    /// </summary>
    int currentHelpScreenIndex = 0;

    public GUIStyle toolbarWindowGUIStyle;
    /// <summary>
    /// A default, empty style for invisible buttons laid over drawn textures. The texture is drawn
    /// first and the same rect then takes the click.
    /// </summary>
    private GUIStyle transparentGUIStyle = new GUIStyle();

    private String fileName;
    /// <summary>
    /// Parallel lists filled together in Start. Index i of prefabsNamesArray, prefabsArray and
    /// prefabsCountArray all describe the same prefab, and FindPrefabIndexByName turns an object's
    /// name into that index.
    /// </summary>
    private UnityScript.Lang.Array prefabsNamesArray = new UnityScript.Lang.Array();
    private UnityScript.Lang.Array prefabsArray = new UnityScript.Lang.Array();
    /// <summary>
    /// How many instances of each prefab are in the level. It is raised on load and on creation and
    /// lowered on delete. It is compared with the prefab's numAllowed to refuse creation and to
    /// shade strip items.
    /// </summary>
    private int[] prefabsCountArray = null;

    /// <summary>
    /// Slot-indexed parallel arrays rebuilt by RepopulateScrollbar. They hold the clone shown in
    /// each strip slot, the slot's screen position and the prefabsArray index the slot stands for.
    /// Being public and static, they are reachable without a reference to this component.
    /// </summary>
    public static GameObject[] scrollbarObjectArray = null;
    public static Vector3[] scrollbarObjectPositionArray = null;
    public static int[] scrollbarObjectPrefabIndexArray = null;
    /// <summary>
    /// Count of filled strip slots, capped at 100 by RepopulateScrollbar. Loops over the slot
    /// arrays run up to this count.
    /// </summary>
    private int numScrollbarObjects = 0;
    /// <summary>
    /// How far the strip is scrolled, in screen pixels, kept between 0 and
    /// scrollbarMaxScrollOffsetX; a larger value moves the content left. The desired value is the
    /// slot-aligned offset that Update eases towards once the finger is lifted.
    /// </summary>
    public static float scrollbarScrollOffsetX = 0.0f;
    private float scrollbarDesiredScrollOffsetX = 0.0f;
    private float scrollbarMaxScrollOffsetX = 0.0f;
    /// <summary>
    /// A fresh press enters at most one of isScrolling and isDraggingObject. When a strip press
    /// turns into a drag, isScrolling stays set, but OnGUI tests the drag branch first until
    /// release clears both.
    /// </summary>
    private bool isScrolling = false;
    private Vector2 lastMousePos = new Vector2();
    /// <summary>
    /// Strip slot under the pointer when the press began. It can exceed the last slot, so OnGUI
    /// checks it against the slot count before use.
    /// </summary>
    private int clickedScrollbarObjectIndex = 0;
    private Vector2 lastScrollingMousePos;
    /// <summary>
    /// Strip speed in pixels per second, positive while the offset grows. Update measures it while
    /// the finger moves and decays it afterwards.
    /// </summary>
    private float scrollVelocity = 0.0f;
    private Vector2 lastUpdateScrollingMousePos;

    public static GameObject editorScrollbarBackground = null;
    public static Vector3 editorScrollbarBackgroundPosition = new Vector3();

    public Camera cam;
    /// <summary>
    /// The object being dragged or last picked. It is normally changed through SetSelectedObject,
    /// but CreateNewObject sets it directly and defers the highlight.
    /// </summary>
    public static GameObject selectedObject = null;
    private int selectedObjectIndex = 0;
    /// <summary>
    /// World-space vector from the object's origin to the pointer, taken when the grab starts and
    /// kept during the drag so the object does not jump under the finger. It is zero for objects
    /// just pulled from the strip.
    /// </summary>
    private Vector3 offset = new Vector3();
    private bool isDraggingObject = false;
    /// <summary>
    /// Frame countdowns read by Update. When the first reaches 0 the selected object is
    /// highlighted; when the second reaches 0, strip items at their limit are shaded again.
    /// </summary>
    private int newObjectNeedsHighlightedCounter = 0;
    private int needShadeUnavailableObjectsCounter = 0;
    /// <summary>
    /// Set by any drag or delete. While it is set, quit and the play button clear the level's high
    /// score.
    /// </summary>
    private static bool dirty = false;
    /// <summary>
    /// Edit shows the toolbar and handles object input; Help pages through tutorial images. The
    /// help branch of OnGUI switches back to Edit.
    /// </summary>
    private InGameEditorUIStateEnum inGameEditorUIState = InGameEditorUIStateEnum.Edit;
    /// <summary>
    /// Which category of prefabs the strip offers. DetermineCorrectScrollbarMode derives it from
    /// basketPlaced and characterPlaced, and FindNextValidPrefabIndex filters prefabs by it.
    /// </summary>
    public static InGameEditorScrollbarModeEnum scrollbarMode = InGameEditorScrollbarModeEnum.Baskets;
    /// <summary>
    /// Starts at -10000, so the first SetMaxCollapseObjectZ call, from Start with 10000, is
    /// accepted.
    /// </summary>
    private int maxCollapseObjectZ = -10000;
    private bool collapsingInProgress = false;
    private int collapsingIterations = 0;
    /// <summary>
    /// One StackableObject per editable object in the level, pairing the GameObject with its z as
    /// an int. Placement on drop scans it for the next free z, and delete removes the entry.
    /// </summary>
    private UnityScript.Lang.Array stackableObjectArray = new UnityScript.Lang.Array();

    /// <summary>
    /// True only while a drag has the pointer over the trash button. It selects the open texture
    /// and, on release, makes the drop delete the object.
    /// </summary>
    public bool isTrashcanOpen = false;

    /// <summary>
    /// Whether the level holds a basket and a character. Through DetermineCorrectScrollbarMode they
    /// make the strip offer baskets first, then characters, then the other pieces.
    /// </summary>
    public bool basketPlaced = false;
    public bool characterPlaced = false;

    /// <summary>
    /// Runs before Start. It sets the level read and write folders, moves the camera to x = -7, y =
    /// -7 keeping its z, and makes sure the main camera has an InGameEditorCamera. Last, it
    /// registers this component in DPGame.gInGameEditorUI.
    /// </summary>
    public virtual void Awake()
    {
        if (!cam)
            cam = Camera.main;

        Debug.Log("AppPath: " + Application.dataPath);
        Debug.Log("ReadWritePath: " + BLEEDIO.GetReadWritePath(""));
        Debug.Log("ReadOnlyPath: " + BLEEDIO.GetReadOnlyPath(""));

        // Shipped levels are read from the read-only location and user edits go to the read-write
        // one. Start and the save calls use the same LevelData folders.
        BLEEDLevelSaveLoad._DataPath    = BLEEDIO.GetReadOnlyPath("LevelData/");
        BLEEDLevelSaveLoad._UserPath    = BLEEDIO.GetReadWritePath("LevelData/");

        // Move camera into position.
        Camera.main.transform.position = new Vector3(-7, Camera.main.transform.position.y, Camera.main.transform.position.z);
        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, -7, Camera.main.transform.position.z);

        var mainCamera = Camera.main;
        var editorCameraComponent = (InGameEditorCamera)mainCamera.GetComponent(typeof (InGameEditorCamera));
        // The component is added only if it is missing, so reopening the editor does not stack a
        // second copy. CleanUp removes it again.
        if (!editorCameraComponent) 
        {
            Debug.Log("=*= Adding InGameEditorCamera");
            mainCamera.gameObject.AddComponent(typeof (InGameEditorCamera));
        }
        else 
        { 
            Debug.Log("=*= InGameEditorCamera already exists!"); 
        }
        DPGame.gInGameEditorUI = this;
    }

    /// <summary>
    /// Builds the editor: it loads all prefabs, loads the level, prepares each loaded object for
    /// dragging and stacking, then builds the strip. The loop must set basketPlaced and
    /// characterPlaced before DetermineCorrectScrollbarMode runs, so the strip opens on the
    /// category the level still lacks.
    /// </summary>
    public virtual void Start()
    {
        foreach (GameObject obj in Resources.LoadAll(BLEEDLevelSaveLoad._GamePrefabsPath, typeof(GameObject)))
        {
            prefabsNamesArray.push(obj.name);
            prefabsArray.push(obj);
        }

        // Sized after all prefabs are loaded, so every prefab index has a counter. The counters
        // start at 0 and are raised below for each loaded instance.
        prefabsCountArray = new int[prefabsArray.length];
        for (int i = 0; i < prefabsCountArray.Length; i++)
            prefabsCountArray[i] = 0;

        selectedObjectIndex = BLEEDLevelSaveLoad.GetPlacedObjectArrayByRef().length;

        fileName = DPGame.info.worldInfoArray[DPGame.gFronEnd.GetWorld()].levelInfoArray[DPGame.gFronEnd.GetLevel()].fileName;
        // The user's saved copy in the read-write folder wins. If it fails to load, the shipped
        // copy from the read-only folder is loaded instead.
        if (!BLEEDLevelSaveLoad.LevelLoad(fileName, BLEEDIO.GetReadWritePath("LevelData/")))
        {
            Debug.Log("=*=Could not load level, loading default");
            BLEEDLevelSaveLoad.LevelLoad(fileName, BLEEDIO.GetReadOnlyPath("LevelData/"));
        }

        BLEEDLevelSaveLoad.LoadInGameEditorLighting();

        int prefabIndex = 0;
        InGameEditorObjectParams editorObjectParams = null;

        // Only loaded objects whose name matches a prefab carrying InGameEditorObjectParams become
        // draggable, counted and stackable. Other objects stay in the level without editor
        // handling.
        foreach (GameObject obj in BLEEDLevelSaveLoad.GetPlacedObjectArrayByRef())
        {
            VerifyEditorOverrideParams(obj);

            // ADD SCRIPT TO objects new style
            prefabIndex = FindPrefabIndexByName(obj.name);
            if (prefabIndex > -1)
            {
                GameObject prefab    = prefabsArray[prefabIndex] as GameObject;
                editorObjectParams    = prefab.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;
                if (editorObjectParams)
                {
                    obj.AddComponent("InGameEditorDragObject");
                    bool foundCollider = false;
                    SetScriptOnColliders(obj.transform, foundCollider, obj);

                    // An object with no Collider of its own gets a BoxCollider sized from the
                    // prefab's params, so the raycast in OnGUI can hit it.
                    if (!foundCollider && !(obj.GetComponent(typeof(Collider)) as Collider))
                    {
                        obj.AddComponent(typeof(BoxCollider));
                        BoxCollider boxCollider = obj.GetComponent(typeof(BoxCollider)) as BoxCollider;
                        boxCollider.size = editorObjectParams.boxColliderSize;
                    }

                    prefabsCountArray[prefabIndex]++;
                    // Handle basket/character limits for the loaded level.
                    if (editorObjectParams.editorScrollbarMode == InGameEditorScrollbarModeEnum.Baskets)
                        basketPlaced    = true;
                    if (editorObjectParams.editorScrollbarMode == InGameEditorScrollbarModeEnum.Characters)
                        characterPlaced = true;

                    // Add to the z-collapsing array.
                    StackableObject stackableObject  = new StackableObject();

                    stackableObject._object    = obj;
                    // Casting to int truncates toward zero, so z = -3.7 is stored as -3.
                    stackableObject._zValue    = (int)obj.transform.position.z;

                    stackableObjectArray.Add(stackableObject);
                    Debug.Log("CreatingStackableObject" + (stackableObjectArray.length+1) + ":" + obj.name + " z=" + stackableObject._zValue);
                }
            }
        }
        // 10000 exceeds the initial -10000, so this call sets collapsingInProgress, and Update
        // then calls CollapseObjectZValues each frame.
        SetMaxCollapseObjectZ(10000);

        inGameEditorUIState = InGameEditorUIStateEnum.Edit;

        // Create the infinite scroll background / overlay.
        editorScrollbarBackground   = (GameObject)Instantiate(Resources.Load("FrontEndPrefabs/UI_Scrollbar_IPAD"));

        UIComponent scrollbarComponent    = DPGame.gFronEnd.uiComponentHash["EditorScrollbar"] as UIComponent;
        editorScrollbarBackgroundPosition       = new Vector3(scrollbarComponent.rect.x, scrollbarComponent.rect.y, -2);
        editorScrollbarBackground.transform.position   = new Vector3(scrollbarComponent.rect.x, scrollbarComponent.rect.y, -2);
        editorScrollbarBackground.transform.localScale = new Vector3(scrollbarComponent.rect.width, scrollbarComponent.rect.height, 1);

        DetermineCorrectScrollbarMode();

        RepopulateScrollbar();
    }

    public virtual void CleanUp()
    {
        BLEEDLevelSaveLoad.DeleteInGameEditorLighting();

        DPGame.gInGameEditorUI = null;
        // Restore the default camera state.
        Camera mainCamera = Camera.main;
        if (mainCamera && mainCamera.gameObject)
        {
            var editorCameraComponent = mainCamera.GetComponent(typeof (InGameEditorCamera)) as InGameEditorCamera;
            if (editorCameraComponent) 
            {
                Debug.Log("=*= Removing InGameEditorCamera");
                Destroy(editorCameraComponent, 0.0f);
            }
        }

        prefabsNamesArray.clear();
        prefabsArray.clear();

        stackableObjectArray.clear();
    }

    public virtual void OnDestroy()
    {
        CleanUp();
        Destroy(editorScrollbarBackground);

        editorScrollbarBackground   = null;
    }

    /// <summary>
    /// Runs on each GUI event. In Edit it draws the toolbar and trash button and turns pointer
    /// input into strip scrolling, object creation, dragging and dropping. In Help it pages through
    /// tutorial images. Nothing runs unless the front end is in the InGameEditor state.
    /// </summary>
    public virtual void OnGUI()
    {
        if (DPGame.gFronEnd.GetFrontEndState() == FrontEndStateEnum.InGameEditor)
        {
            // The state is read once, so a switch made while handling Help takes effect on the
            // next GUI pass rather than partway through this one.
            InGameEditorUIStateEnum tempInGameEditorUIState   = inGameEditorUIState;

            if (tempInGameEditorUIState == InGameEditorUIStateEnum.Edit)
            {
                Rect toolbarWindowRect           = new Rect();
                UIComponent toolbarWindowComponent    = null;

                UIComponent toolbarTrashButtonComponent    = null;

                toolbarWindowComponent          = DPGame.gFronEnd.uiComponentHash["ToolbarWindow"] as UIComponent;

                toolbarWindowRect.x = toolbarWindowComponent.rect.x;
                toolbarWindowRect.y = toolbarWindowComponent.rect.y;
                toolbarWindowRect.width = toolbarWindowComponent.rect.width;
                toolbarWindowRect.height = toolbarWindowComponent.rect.height;

                // GUI.Window draws DoToolbarWindow with coordinates local to the window. That is
                // why the trash rect below adds the window's y.
                GUI.Window(0, toolbarWindowRect, id => DoToolbarWindow(), String.Empty, toolbarWindowGUIStyle);

                Vector2 trashButtonPos    = Vector2.zero;
                Vector2 trashButtonSize   = Vector2.zero;

                // The trash button's rect is stored relative to the toolbar window. Adding the
                // window's y converts it to screen GUI coordinates, both for drawing and for the
                // pointer test during drags.
                toolbarTrashButtonComponent     = DPGame.gFronEnd.uiComponentHash["ToolbarEditTrashButton"] as UIComponent;

                // This is just a little fugly... but what can you do?
                var trashButtonRect = new Rect(toolbarTrashButtonComponent.rect.x, toolbarTrashButtonComponent.rect.y + toolbarWindowComponent.rect.y, toolbarTrashButtonComponent.rect.width, toolbarTrashButtonComponent.rect.height);

                // Draw the trash can and figure out if it's currently open or closed.
                if (isTrashcanOpen)
                    GUI.DrawTexture(trashButtonRect, trashButtonOpenTexture);
                else
                    GUI.DrawTexture(trashButtonRect, trashButtonClosedTexture);

                // Tapping the trash deletes the current selection, but not during a drag; dropping
                // onto it is handled on release instead.
                if (!isDraggingObject && selectedObject != null && GUI.Button(trashButtonRect, String.Empty, transparentGUIStyle))
                    DeleteSelectedObject();

                int prefabIndex;
                GameObject prefabObj;
                InGameEditorObjectParams editorParams;

                // With two or more touches, object and strip input is skipped, so a multi-finger
                // gesture neither drags nor scrolls here.
                if (Input.touchCount < 2)
                {
                    // While the button is held, the press is in one of three phases, checked in
                    // order: dragging an object, scrolling the strip, or just started, when it is
                    // classified once.
                    if (Input.GetMouseButton(0))
                    {
                        Vector2 pointerPos   = Input.mousePosition;

                        if (isDraggingObject)
                        {
                            dirty = true;

                            // Looks up the dragged object's prefab by name to read its z range and
                            // snap settings. This works because creation and loading keep the
                            // prefab's name on the object.
                            prefabIndex   = FindPrefabIndexByName(selectedObject.name);
                            prefabObj  = prefabsArray[prefabIndex] as GameObject;
                            editorParams     = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;

                            // Bound the object within the level.
                            // Assumes the width is along the X axis and the height is along the Y axis.
                            Vector2 topLeft        = new Vector2(10000, 10000);
                            Vector2 bottomRight    = new Vector2(-10000, -10000);
                            // Builds the union of the child renderers' world bounds in x and y,
                            // skipping renderers with zero extents. It starts from an inverted box
                            // at +/-10000, so the first real bounds replace it.
                            foreach (Renderer childRenderer in selectedObject.GetComponentsInChildren(typeof(Renderer)))
                            {
                                if (childRenderer.bounds.extents.magnitude != 0)
                                {
                                    topLeft = Vector2.Min(topLeft, childRenderer.bounds.min);
                                    bottomRight = Vector2.Max(bottomRight, childRenderer.bounds.max);
                                }
                            }

                            // The editable area is a GUI rect with y growing downward, so its
                            // bottom edge becomes Screen.height - (y + height) in screen
                            // coordinates. Passing -camera z as the depth puts the converted
                            // corners and the pointer at the camera's distance from z = 0.
                            UIComponent editableAreaComponent = DPGame.gFronEnd.uiComponentHash["EditorEditableArea"] as UIComponent;

                            Vector3 btmLeftView   = cam.ScreenToWorldPoint(new Vector3(editableAreaComponent.rect.x, Screen.height - (editableAreaComponent.rect.y + editableAreaComponent.rect.height), -cam.transform.position.z));

                            Vector3 topRightView  = cam.ScreenToWorldPoint(new Vector3(editableAreaComponent.rect.x + editableAreaComponent.rect.width, Screen.height - editableAreaComponent.rect.y, -cam.transform.position.z));

                            Vector3 pointerWorldPos   = cam.ScreenToWorldPoint(new Vector3(pointerPos.x, pointerPos.y, -cam.transform.position.z));

                            // The pointer position minus the grab offset gives the new origin, and
                            // z is pinned to the prefab's minZ for the whole drag.
                            Vector3 newPosition = selectedObject.transform.position;
                            newPosition.x = pointerWorldPos.x - offset.x;
                            newPosition.y = pointerWorldPos.y - offset.y;
                            newPosition.z = editorParams.minZ;
                            // The bounds were measured at the old position, so they move with the
                            // object before the edges are tested.
                            Vector2 moved = new Vector2(newPosition.x - selectedObject.transform.position.x, newPosition.y - selectedObject.transform.position.y);
                            topLeft     += moved;
                            bottomRight += moved;
                            // Each edge that leaves the area is pushed back by its overshoot.
                            // Example: area left edge at -10, box left edge at -10.5 after the
                            // move, so x rises by 0.5. A box wider than the area ends aligned to
                            // the right edge, because the right test runs after the left one; the
                            // same holds for y.
                            if (topLeft.x < btmLeftView.x)
                                newPosition.x += (btmLeftView.x - topLeft.x);
                            if (bottomRight.x > topRightView.x)
                                newPosition.x -= (bottomRight.x - topRightView.x);
                            if (topLeft.y < btmLeftView.y)
                                newPosition.y += (btmLeftView.y - topLeft.y);
                            if (bottomRight.y > topRightView.y)
                                newPosition.y -= (bottomRight.y - topRightView.y);

                            // Snap-to-ground pieces take a fixed y from their params, which
                            // overrides the vertical bounding just done.
                            if (editorParams != null && editorParams.snapToGround)
                                newPosition.y = editorParams.snapYOffset;
                            selectedObject.transform.position = newPosition;

                            // Store and check whether the trash bin is open or closed.
                            toolbarWindowComponent           = DPGame.gFronEnd.uiComponentHash["ToolbarWindow"] as UIComponent;
                            toolbarTrashButtonComponent      = DPGame.gFronEnd.uiComponentHash["ToolbarEditTrashButton"] as UIComponent;

                            trashButtonPos      = new Vector2(toolbarTrashButtonComponent.rect.x, toolbarTrashButtonComponent.rect.y + toolbarWindowComponent.rect.y);
                            trashButtonSize     = new Vector2(toolbarTrashButtonComponent.rect.width, toolbarTrashButtonComponent.rect.height);

                            // Input.mousePosition counts y from the bottom and GUI rects count
                            // from the top, so Screen.height - y converts before testing the trash
                            // rect.
                            if (pointerPos.x > trashButtonPos.x && pointerPos.x < trashButtonPos.x + trashButtonSize.x &&
                                Screen.height - pointerPos.y > trashButtonPos.y && Screen.height - pointerPos.y < trashButtonPos.y + trashButtonSize.y)
                                isTrashcanOpen = true;
                            else
                                isTrashcanOpen = false;
                        }
                        else if (isScrolling)
                        {
                            // Once the pointer crosses half a slot height past the first slot's y,
                            // the strip press turns into creating the piece from the slot first
                            // touched.
                            var scrollbarItem1Component    = DPGame.gFronEnd.uiComponentHash["EditorScrollbarItem1"] as UIComponent;
                            if (pointerPos.y < scrollbarItem1Component.rect.y - (scrollbarItem1Component.rect.height * 0.5f))
                            {
                                // The slot index may point past the last item when the finger
                                // started to the right of it. In that case nothing is created, and
                                // the old selection is left alone.
                                if (clickedScrollbarObjectIndex < scrollbarObjectPrefabIndexArray.Length)
                                    CreateNewObject(scrollbarObjectPrefabIndexArray[clickedScrollbarObjectIndex]);

                                // CreateNewObject sets selectedObject only when the limit allowed
                                // the piece and the clone exists. Otherwise its opening
                                // SetSelectedObject(null) has cleared the selection, and this
                                // block is skipped.
                                if (clickedScrollbarObjectIndex < scrollbarObjectPrefabIndexArray.Length && selectedObject) 
                                {
                                    prefabIndex   = FindPrefabIndexByName(selectedObject.name);
                                    prefabObj  = prefabsArray[prefabIndex] as GameObject;
                                    editorParams     = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;

                                    selectedObject.AddComponent("InGameEditorDragObject");
                                    bool foundCollider = false;
                                    SetScriptOnColliders(selectedObject.transform, foundCollider, selectedObject);

                                    if (!foundCollider && !(selectedObject.GetComponent(typeof(Collider)) as Collider))
                                    {
                                        selectedObject.AddComponent(typeof(BoxCollider));
                                        BoxCollider boxCollider = selectedObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
                                        boxCollider.size = editorParams.boxColliderSize;
                                    }

                                    // Shade the scrollbar item once its limit is reached.
                                    if (editorParams.numAllowed > 0 && prefabsCountArray[prefabIndex] >= editorParams.numAllowed)
                                        ShadeObject(scrollbarObjectArray[clickedScrollbarObjectIndex]);

                                    // Placing a basket or character moves the strip to the next
                                    // category and rebuilds it.
                                    if (editorParams.editorScrollbarMode == InGameEditorScrollbarModeEnum.Baskets)
                                    {
                                        basketPlaced    = true;
                                        DetermineCorrectScrollbarMode();
                                        RepopulateScrollbar();
                                    }
                                    else if (editorParams.editorScrollbarMode == InGameEditorScrollbarModeEnum.Characters)
                                    {
                                        characterPlaced = true;
                                        DetermineCorrectScrollbarMode();
                                        RepopulateScrollbar();
                                    }

                                    // From here the same press carries on as an object drag, with
                                    // the new object's origin under the finger.
                                    offset                  = Vector3.zero;
                                    isDraggingObject        = true;
                                }
                            }
                            else
                            {
                                // Moving the finger right gives a positive delta and lowers the
                                // offset, so the content follows the finger. The result is clamped
                                // to [0, max].
                                float deltaScrollbarScrollOffsetX         = pointerPos.x - lastScrollingMousePos.x;

                                scrollbarScrollOffsetX  = Math.Min(Math.Max(0.0f, scrollbarScrollOffsetX - deltaScrollbarScrollOffsetX), scrollbarMaxScrollOffsetX);

                                lastScrollingMousePos   = pointerPos;
                            }
                        }
                        else
                        {
                            var scrollbarItem1Component    = DPGame.gFronEnd.uiComponentHash["EditorScrollbarItem1"] as UIComponent;
                            // A press on the strip side of the half-slot threshold starts a strip
                            // scroll; elsewhere the press is tested against placed objects.
                            if (pointerPos.y > scrollbarItem1Component.rect.y - (scrollbarItem1Component.rect.height * 0.5f))
                            {
                                isScrolling = true;
                                lastScrollingMousePos = pointerPos;
                                lastUpdateScrollingMousePos = pointerPos;

                                var scrollbarItem2Component    = DPGame.gFronEnd.uiComponentHash["EditorScrollbarItem2"] as UIComponent;
                                float scrollbarSlotPitch    = scrollbarItem2Component.rect.x - scrollbarItem1Component.rect.x;

                                // Slot under the pointer, counted from the strip's scrolled
                                // origin. Example: pitch 100, offset 150 and pointer x 120 give
                                // (120 + 150 - 50) / 100 = 2.2, which truncates to slot 2. The
                                // result is clamped at 0 but not at the last slot.
                                clickedScrollbarObjectIndex = (int)Math.Max(0.0f, (pointerPos.x + scrollbarScrollOffsetX - (scrollbarSlotPitch / 2)) / scrollbarSlotPitch);
                            }
                            else
                            {
                                if (!isDraggingObject) 
                                {
                                    // The ray is cast into the scene. A hit counts only if the
                                    // collider's object or a child carries InGameEditorDragObject,
                                    // which SetScriptOnColliders attaches to each collider of an
                                    // editable piece.
                                    Ray ray   = Camera.main.ScreenPointToRay(pointerPos);
                                    RaycastHit hit;
                                    if (Physics.Raycast(ray, out hit)) 
                                    { 
                                        var hitObject    = hit.collider.gameObject;
                                        InGameEditorDragObject dragObject  = hitObject.GetComponentInChildren(typeof(InGameEditorDragObject)) as InGameEditorDragObject;
                                        if (dragObject) 
                                        {
                                            // selectedObject is read right after OnClickDown, so
                                            // the drag works on whatever selection that call
                                            // leaves.
                                            dragObject.OnClickDown();
                                            isDraggingObject        = true;

                                            prefabIndex        = FindPrefabIndexByName(selectedObject.name);
                                            prefabObj         = prefabsArray[prefabIndex] as GameObject;
                                            editorParams = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;

                                            // Set the dragged object to the top of the stack.
                                            SetMaxCollapseObjectZ((int)selectedObject.transform.position.z);
                                            // The object moves to its prefab's minZ before the
                                            // grab offset is measured. The drag code reads only
                                            // the offset's x and y.
                                            Vector3 selectedPosition = selectedObject.transform.position;
                                            selectedPosition.z = editorParams.minZ;
                                            selectedObject.transform.position = selectedPosition;
                                            Vector3 pointerWorldPos   = cam.ScreenToWorldPoint(new Vector3(pointerPos.x, pointerPos.y, -cam.transform.position.z));
                                            offset = pointerWorldPos - selectedObject.transform.position;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // On release a drag ends either in deletion over the open trash or in
                        // placement. Both paths clear the drag and trash flags.
                        if (isDraggingObject)
                        {
                            prefabIndex        = FindPrefabIndexByName(selectedObject.name);
                            prefabObj         = prefabsArray[prefabIndex] as GameObject;
                            editorParams = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;

                            // If the trash can is open, delete the object.
                            if (isTrashcanOpen && selectedObject)
                            {
                                DeleteSelectedObject();
                            }
                            else
                            {
                                // Find the first available z to sit just above the object below it.
                                float objBelowZPos    = editorParams.maxZ;
                                // Finds the smallest z among the other stacked objects that is at
                                // least minZ and below maxZ; if there is none, maxZ is kept.
                                // Example: minZ -5, maxZ 0 and others at -1 and -3 give
                                // objBelowZPos = -3.
                                foreach (StackableObject stackObj in stackableObjectArray)
                                {
                                    GameObject stackedObj    = stackObj._object;
                                    if (stackedObj != selectedObject && (prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams))
                                    {
                                        if (stackedObj.transform.position.z < objBelowZPos)
                                        {
                                            if (stackedObj.transform.position.z >= editorParams.minZ)
                                                objBelowZPos    = stackedObj.transform.position.z;
                                        }
                                    }
                                }

                                Vector3 placedPosition = selectedObject.transform.position;
                                // Places the object 0.001 below that z, clamped to [minZ, maxZ].
                                // In the example z becomes -3.001; with no other objects it
                                // becomes maxZ - 0.001.
                                placedPosition.z  = Math.Min(Math.Max(editorParams.minZ, objBelowZPos - 0.001f), editorParams.maxZ);
                                selectedObject.transform.position = placedPosition;
                                // The stack entry keeps the z truncated to int, so -3.001 is
                                // stored as -3.
                                GetStackableObject(selectedObject)._zValue  = (int)selectedObject.transform.position.z;

                                Debug.Log("PlacingStackableObject:" + selectedObject.name + " z=" + selectedObject.transform.position.z);

                                // Snap to ground override.
                                if (editorParams != null && editorParams.snapToGround)
                                {
                                    placedPosition = selectedObject.transform.position;
                                    placedPosition.y = editorParams.snapYOffset;
                                    selectedObject.transform.position = placedPosition;
                                }
                            }

                            isDraggingObject        = false;
                            isTrashcanOpen          = false;
                        }

                        if (isScrolling)
                            isScrolling = false;
                    }
                }
            }
            else if (tempInGameEditorUIState == InGameEditorUIStateEnum.Help)
            {
                // Pages are loaded on demand by number, so index 0 loads the resource ending in
                // 01. Each page change nulls the shown texture and forces a collection, so only
                // one page is held at a time.
                if (helpScreenTextureArray[currentHelpScreenIndex] == null)
                    helpScreenTextureArray[currentHelpScreenIndex]  = Resources.Load("Tutorial/DP_ui_editor_tut_screen_0" + (currentHelpScreenIndex+1)) as Texture;

                UIComponent fullscreenButtonComponent  = DPGame.gFronEnd.uiComponentHash["FullScreenButton"] as UIComponent;
                if (GUI.Button(fullscreenButtonComponent.rect, String.Empty, transparentGUIStyle)) 
                {
                    DPGame.gFronEnd.PlayAudioClip(DPGame.gFronEnd.buttonPressClip);

                    helpScreenTextureArray[currentHelpScreenIndex]  = null;
                    DPGame.gFronEnd.ForceGarbageCollection();

                    // Continue advances one page. From the last page it resets to the first and
                    // returns to Edit.
                    if (currentHelpScreenIndex < helpScreenTextureArray.Length - 1)
                        currentHelpScreenIndex++;
                    else
                    {
                        currentHelpScreenIndex  = 0;
                        inGameEditorUIState = InGameEditorUIStateEnum.Edit;
                    }
                }

                if (DPGame.gFronEnd.IsBackDown())
                {
                    DPGame.gFronEnd.PlayAudioClip(DPGame.gFronEnd.buttonPressClip);

                    helpScreenTextureArray[currentHelpScreenIndex]  = null;
                    DPGame.gFronEnd.ForceGarbageCollection();

                    // Back steps one page back. From the first page it leaves help.
                    if (currentHelpScreenIndex > 0)
                        currentHelpScreenIndex  -= 1;
                    else
                    {
                        currentHelpScreenIndex  = 0;
                        inGameEditorUIState = InGameEditorUIStateEnum.Edit;
                    }
                }
                // Menu leaves help from any page.
                if (DPGame.gFronEnd.IsMenuDown()) 
                {
                    DPGame.gFronEnd.PlayAudioClip(DPGame.gFronEnd.buttonPressClip);

                    helpScreenTextureArray[currentHelpScreenIndex]  = null;
                    DPGame.gFronEnd.ForceGarbageCollection();

                    currentHelpScreenIndex  = 0;
                    inGameEditorUIState = InGameEditorUIStateEnum.Edit;
                }

                UIComponent helpScreenComponent = DPGame.gFronEnd.uiComponentHash["HelpScreen"] as UIComponent;
                GUI.DrawTexture(helpScreenComponent.rect, helpScreenTextureArray[currentHelpScreenIndex]);

                UIComponent helpContinueButtonComponent = DPGame.gFronEnd.uiComponentHash["HelpScreenContinueButton"] as UIComponent;
                GUI.DrawTexture(helpContinueButtonComponent.rect, continueButtonTexture);
            }
        }
    }

    /// <summary>
    /// Each frame it continues z collapsing while that is pending, runs strip inertia and slot
    /// snapping, and counts down the delayed highlight and shading.
    /// </summary>
    public virtual void Update()
    {
        if (collapsingInProgress)
            CollapseObjectZValues();

        // If we're in the middle of scrolling...
        var scrollbarItem1Component    = DPGame.gFronEnd.uiComponentHash["EditorScrollbarItem1"] as UIComponent;
        var scrollbarItem2Component    = DPGame.gFronEnd.uiComponentHash["EditorScrollbarItem2"] as UIComponent;
        // The slot pitch is the x distance between the first two strip slot rects, and all slot
        // arithmetic divides by it.
        float scrollbarSlotPitch    = scrollbarItem2Component.rect.x - scrollbarItem1Component.rect.x;
        int nearestSlot;
        if (isScrolling)
        {
            // Velocity is the finger's x travel since the last Update divided by frame time,
            // negated so that moving the finger left, which grows the offset, is positive.
            // Example: -6 px in 0.02 s gives 300 px/s.
            scrollVelocity  = -((lastScrollingMousePos.x - lastUpdateScrollingMousePos.x) / Time.deltaTime);
            lastUpdateScrollingMousePos.x   = lastScrollingMousePos.x;

            // Rounds the offset to the nearest slot, and a positive velocity targets the next slot
            // on. Example: pitch 100 and offset 130 give nearest slot 1, so the target is 200 when
            // moving forward and 100 otherwise.
            nearestSlot   = (int)((scrollbarScrollOffsetX + (scrollbarSlotPitch / 2)) / scrollbarSlotPitch);
            if (scrollVelocity > 0)
                scrollbarDesiredScrollOffsetX   = (nearestSlot + 1) * scrollbarSlotPitch;
            else
                scrollbarDesiredScrollOffsetX   = nearestSlot * scrollbarSlotPitch;
            scrollbarDesiredScrollOffsetX   = Math.Min(Math.Max(0.0f, scrollbarDesiredScrollOffsetX), scrollbarMaxScrollOffsetX);
        }
        else
        {
            // Coasts while the speed exceeds a quarter of the remaining gap per frame. Otherwise
            // the velocity is dropped and the offset eases towards the slot target.
            if (Math.Abs(scrollVelocity) > (Math.Abs(scrollbarDesiredScrollOffsetX - scrollbarScrollOffsetX) * 0.25f / Time.deltaTime))
            {
                scrollbarScrollOffsetX  += scrollVelocity * Time.deltaTime;
                // Reaching either end clamps the offset and stops the coast.
                if (scrollbarScrollOffsetX < 0.0f)
                {
                    scrollbarScrollOffsetX  = 0.0f;
                    scrollVelocity          = 0.0f;
                }
                if (scrollbarScrollOffsetX >= scrollbarMaxScrollOffsetX)
                {
                    scrollbarScrollOffsetX  = scrollbarMaxScrollOffsetX;
                    scrollVelocity          = 0.0f;
                }

                nearestSlot  = (int)((scrollbarScrollOffsetX + (scrollbarSlotPitch / 2)) / scrollbarSlotPitch);
                if (scrollVelocity > 0)
                    scrollbarDesiredScrollOffsetX   = (nearestSlot + 1) * scrollbarSlotPitch;
                else
                    scrollbarDesiredScrollOffsetX   = (nearestSlot) * scrollbarSlotPitch;
                scrollbarDesiredScrollOffsetX   = Math.Min(Math.Max(0.0f, scrollbarDesiredScrollOffsetX), scrollbarMaxScrollOffsetX);

                if (scrollVelocity != 0)
                {
                    // Decelerates at 1000 px/s², truncating the result to whole px/s. Example: 300
                    // px/s with dt 0.02 gives 280. A step that would flip the sign sets 0 instead.
                    float slowDown   = (scrollVelocity > 0 ? -1000.0f : 1000.0f);
                    int slowedVelocity   = (int)(scrollVelocity + (slowDown * Time.deltaTime));

                    if (scrollVelocity > 0 && slowedVelocity < 0 || scrollVelocity < 0 && slowedVelocity > 0)
                        scrollVelocity = 0;
                    else
                        scrollVelocity  = slowedVelocity;
                }
            }
            else
            {
                scrollVelocity  = 0;
                // Moves a quarter of the gap each frame. With a 40 px gap the offset moves 10,
                // then 7.5, and so on.
                scrollbarScrollOffsetX  += (scrollbarDesiredScrollOffsetX - scrollbarScrollOffsetX) * 0.25f;
            }
        }


        // If we need to unhighlight the object
        if (newObjectNeedsHighlightedCounter > 0)
        {
            // Counts down once per frame. The highlight happens only on the frame the counter
            // reaches 0, and only if an object is still selected.
            --newObjectNeedsHighlightedCounter;
            if (newObjectNeedsHighlightedCounter <= 0 && selectedObject)
                HighlightObject(selectedObject);
        }

        // If we need to shade unavailable objects
        if (needShadeUnavailableObjectsCounter > 0)
        {
            --needShadeUnavailableObjectsCounter;
            if (needShadeUnavailableObjectsCounter <= 0)
            {
                // Two frames after a rebuild, every slot whose prefab is at its limit is shaded
                // again.
                for (int i = 0; i < numScrollbarObjects; ++i)
                {
                    int prefabIndex = scrollbarObjectPrefabIndexArray[i];
                    GameObject prefabObj = prefabsArray[prefabIndex] as GameObject;
                    InGameEditorObjectParams prefabParamsComponent    = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;

                    if (prefabParamsComponent.numAllowed > 0 && prefabsCountArray[prefabIndex] >= prefabParamsComponent.numAllowed)
                    {
                        Debug.Log("ShadingObject:" + scrollbarObjectArray[i]);
                        ShadeObject(scrollbarObjectArray[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws inside the toolbar window, so its rects are window-local. It holds the quit, play and
    /// trash buttons; quit and play both save the level and leave the editor.
    /// </summary>
    public virtual void DoToolbarWindow()
    {
        UIComponent buttonComponent = null;

        //*** QUIT BUTTON ***
        buttonComponent = DPGame.gFronEnd.uiComponentHash["ToolbarEditQuitButton"] as UIComponent;
        GUI.DrawTexture(buttonComponent.rect, quitButtonTexture);
        // The back and menu keys also trigger quit.
        if (GUI.Button(buttonComponent.rect, string.Empty, transparentGUIStyle)
            || DPGame.gFronEnd.IsBackDown()
            || DPGame.gFronEnd.IsMenuDown())
        {
            // The strip clones are deleted before the save. The play check treats them as possible
            // members of the placed-object list, and this clears them out first.
            for (int i = 0; i < scrollbarObjectArray.Length; ++i)
            {
                BLEEDLevelSaveLoad.DeleteObject(scrollbarObjectArray[i]);
                scrollbarObjectArray[i] = null;
            }

            // Reset scores to 0 when the level was changed.
            if (dirty)
            {
                DPGame.status.worldStatusArray[DPGame.gFronEnd.GetWorld()].levelStatusArray[DPGame.gFronEnd.GetLevel()].highScore = 0;
                DPGame.SaveLevelHighscore(DPGame.gFronEnd.GetWorld(), DPGame.gFronEnd.GetLevel());
            }

            // Saved to the read-write folder, where Start looks first next time.
            BLEEDLevelSaveLoad.LevelSave(fileName, BLEEDIO.GetReadWritePath("LevelData/"));

            // Delete the placed objects before leaving.
            BLEEDLevelSaveLoad.DeleteAllPlacedObjects();

            DPGame.gFronEnd.SetFrontEndState(DPGame.gFronEnd.PopFrontEndState());

            dirty = false;
        }

        buttonComponent = DPGame.gFronEnd.uiComponentHash["ToolbarEditPlayButton"] as UIComponent;
        GUI.DrawTexture(buttonComponent.rect, playButtonTexture);
        bool wasCharacterPlaced = false;
        if (GUI.Button(buttonComponent.rect, String.Empty, transparentGUIStyle)) 
        {
            DPGame.gFronEnd.PlayAudioClip(DPGame.gFronEnd.buttonPressClip);

            // Check the level has a character on it.
            foreach (GameObject obj in BLEEDLevelSaveLoad.GetPlacedObjectArrayByRef())
            {
                // Scans placed objects, skipping strip clones. A named spawn prefab sets the
                // level's defaultCharacterType, 0 to 6 in the order listed, before the spawn test.
                // The loop breaks at the first spawn-like object, so the first such object found
                // decides the type.
                if (System.Array.IndexOf(scrollbarObjectArray, obj) >= 0) continue;
                Debug.Log("CHARACTER=" + obj.name);
                if (obj.name == "InGameEditor_SpawnCharacter_Rowan")        DPGame.info.worldInfoArray[DPGame.gFronEnd.GetWorld()].levelInfoArray[DPGame.gFronEnd.GetLevel()].defaultCharacterType  = 0;
                if (obj.name == "InGameEditor_SpawnCharacter_Ellis")        DPGame.info.worldInfoArray[DPGame.gFronEnd.GetWorld()].levelInfoArray[DPGame.gFronEnd.GetLevel()].defaultCharacterType  = 1;
                if (obj.name == "InGameEditor_SpawnCharacter_Milo")         DPGame.info.worldInfoArray[DPGame.gFronEnd.GetWorld()].levelInfoArray[DPGame.gFronEnd.GetLevel()].defaultCharacterType  = 2;
                if (obj.name == "InGameEditor_SpawnCharacter_Jasper")       DPGame.info.worldInfoArray[DPGame.gFronEnd.GetWorld()].levelInfoArray[DPGame.gFronEnd.GetLevel()].defaultCharacterType  = 3;
                if (obj.name == "InGameEditor_SpawnCharacter_Felix")        DPGame.info.worldInfoArray[DPGame.gFronEnd.GetWorld()].levelInfoArray[DPGame.gFronEnd.GetLevel()].defaultCharacterType  = 4;
                if (obj.name == "InGameEditor_SpawnCharacter_Panda")        DPGame.info.worldInfoArray[DPGame.gFronEnd.GetWorld()].levelInfoArray[DPGame.gFronEnd.GetLevel()].defaultCharacterType  = 5;
                if (obj.name == "InGameEditor_SpawnCharacter_Quincy")       DPGame.info.worldInfoArray[DPGame.gFronEnd.GetWorld()].levelInfoArray[DPGame.gFronEnd.GetLevel()].defaultCharacterType  = 6;

                // Reset for each object, so the flag ends true only when the loop breaks on a
                // spawn object.
                wasCharacterPlaced  = false;
                if (obj.name == "Spawn_Character"
                      || obj.name == "InGameEditor_SpawnCharacter_Rowan"
                      || obj.name == "InGameEditor_SpawnCharacter_Jasper"
                      || obj.name == "InGameEditor_SpawnCharacter_Felix"
                      || obj.name == "InGameEditor_SpawnCharacter_Milo"
                      || obj.name == "InGameEditor_SpawnCharacter_Ellis"
                      || obj.name == "InGameEditor_SpawnCharacter_Panda"
                      || obj.name == "InGameEditor_SpawnCharacter_Quincy"
                      || obj.name == "InGameEditor_SpawnCharacter"
                      || obj.name == "Spawn_Character Flipped"
                      || obj.name == "Spawn_Character_Oscillate"
                      || obj.name == "Spawn_Character Flipped_Oscillate")
                {
                    wasCharacterPlaced  = true;
                    break;
                }
            }

            if (!wasCharacterPlaced)
            {
                // Error message popup. No character - no go.
                WebView.showInGameEditorNeedCharacter();
            }
            else
            {
                // Reset scores to 0.
                if (dirty)
                {
                    DPGame.status.worldStatusArray[DPGame.gFronEnd.GetWorld()].levelStatusArray[DPGame.gFronEnd.GetLevel()].highScore = 0;
                    DPGame.SaveLevelHighscore(DPGame.gFronEnd.GetWorld(), DPGame.gFronEnd.GetLevel());

                    dirty   = false;
                }
                for (int i = 0; i < scrollbarObjectArray.Length; ++i)
                {
                    BLEEDLevelSaveLoad.DeleteObject(scrollbarObjectArray[i]);
                    scrollbarObjectArray[i] = null;
                }
                BLEEDLevelSaveLoad.LevelSave(fileName, BLEEDIO.GetReadWritePath("LevelData/"));

                // Cleanup the placed objects. They will be reloaded when level starts.
                BLEEDLevelSaveLoad.DeleteAllPlacedObjects();

                // Play pops two front-end states, where quit pops one, and then calls
                // LevelSelected.
                DPGame.gFronEnd.SetFrontEndState(DPGame.gFronEnd.PopFrontEndState());
                DPGame.gFronEnd.SetFrontEndState(DPGame.gFronEnd.PopFrontEndState());

                DPGame.gFronEnd.LevelSelected();
            }
        }

        buttonComponent = DPGame.gFronEnd.uiComponentHash["ToolbarEditTrashButton"] as UIComponent;
        if (isTrashcanOpen)
            GUI.DrawTexture(buttonComponent.rect, trashButtonOpenTexture);
        else
            GUI.DrawTexture(buttonComponent.rect, trashButtonClosedTexture);

        if (!isDraggingObject && selectedObject != null && GUI.Button(buttonComponent.rect, String.Empty, transparentGUIStyle))
            DeleteSelectedObject();
    }

    /// <summary>
    /// Scans forward from startPrefabIndex for the first prefab the strip may show. The prefab must
    /// carry params, be available in the current world (worlds past its availableInWorld array
    /// count as unavailable) and match scrollbarMode. The two character prefabs tied to status
    /// slots 5 and 6 are skipped while locked. Returns -1 after passing the end, without wrapping.
    /// </summary>
    private int FindNextValidPrefabIndex(int startPrefabIndex)
    {
        GameObject prefabObj;
        InGameEditorObjectParams prefabParamsComponent;
        int prefabIndex = startPrefabIndex - 1;

        bool didFind = false;
        // Search until we find one we can use or we run out of possibilities.
        while (!didFind)
        {
            prefabIndex++;

            // Stop if we're at the end.
            if (prefabIndex >= prefabsArray.length) {
                break;
            }

            prefabObj = prefabsArray[prefabIndex] as GameObject;

            prefabParamsComponent = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;
            if (prefabParamsComponent == null)
                continue;

            if (DPGame.gFronEnd.GetWorld() >= prefabParamsComponent.availableInWorld.Length) {
                continue;
            }
            if (!prefabParamsComponent.availableInWorld[DPGame.gFronEnd.GetWorld()])
                continue;

            if (prefabParamsComponent.editorScrollbarMode != InGameEditorUI.scrollbarMode)
                continue;

            if (prefabObj.name == "InGameEditor_SpawnCharacter_Panda" && DPGame.status.characterStatusArray[5].locked)
                continue;
            if (prefabObj.name == "InGameEditor_SpawnCharacter_Quincy" && DPGame.status.characterStatusArray[6].locked)
                continue;

            // We found one!
            didFind = true;
        }

        return (didFind ? prefabIndex : -1);
    }

    /// <summary>
    /// Backward counterpart that wraps once to the last prefab and returns -1 on a second pass
    /// below 0. It checks only params and world availability, not scrollbarMode or locks.
    /// </summary>
    private int FindPrevValidPrefabIndex(int startPrefabIndex)
    {
        GameObject prefabObj;
        InGameEditorObjectParams prefabParamsComponent;
        int prefabIndex = startPrefabIndex + 1;

        bool didWrap = false;
        bool didFind = false;
        // Search until we find one we can use or we run out of possibilities.
        while (!didFind)
        {
            prefabIndex--;

            // If we reached the beginning of the list, wrap once.
            if (prefabIndex < 0) {
                if (didWrap) {
                    break;          // If we've already wrapped, stop.
                }
                else {
                    prefabIndex = prefabsArray.length - 1;
                    didWrap = true;
                }
            }

            prefabObj = prefabsArray[prefabIndex] as GameObject;

            prefabParamsComponent = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;
            if (prefabParamsComponent == null)
                continue;

            if (DPGame.gFronEnd.GetWorld() >= prefabParamsComponent.availableInWorld.Length) {
                continue;
            }
            if (!prefabParamsComponent.availableInWorld[DPGame.gFronEnd.GetWorld()])
                continue;

            // We found one!
            didFind = true;
        }

        return (didFind ? prefabIndex : -1);
    }

    /// <summary>
    /// Builds the display clone for a strip slot at (-7.3, y, -5), where y is -11.5 or the prefab's
    /// snapYOffset. Runtime components are removed and colliders get drag scripts. The clone takes
    /// the prefab's name so FindPrefabIndexByName maps it back.
    /// </summary>
    private GameObject CreateNewScrollbarObject(int prefabIndex)
    {
        GameObject prefabObj;
        GameObject clone;
        InGameEditorObjectParams prefabParamsComponent;
        // The clone's Y. Snap-to-ground prefabs use snapYOffset instead.
        float yPos = -11.5f;

        prefabObj = prefabsArray[prefabIndex] as GameObject;

        prefabParamsComponent = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;
        if (prefabParamsComponent && prefabParamsComponent.snapToGround) {
            yPos = prefabParamsComponent.snapYOffset;
        }

        clone = BLEEDLevelSaveLoad.CloneObject(prefabObj.name, new Vector3(-7.3f, yPos, -5.0f), Quaternion.identity);
        VerifyEditorOverrideParams(clone);

        // Disable script components that are used only at runtime.
        if (clone) {
            BLEEDLevelSaveLoad.DeleteRuntimeComponents(clone);

            bool foundCollider = false;
            SetScriptOnColliders(clone.transform, foundCollider, clone);

            if (clone.transform.localScale.x < 0.0001f)
                clone.transform.localScale = new Vector3(1,1,1);

            clone.name = prefabObj.name;
        }

        return clone;
    }

    /// <summary>
    /// Clones prefabsArray[prefabIndex] into the level unless its numAllowed limit is reached (0
    /// means no limit). It counts the piece, registers it for stacking and makes it the selection.
    /// The selection is cleared first, so a refused creation leaves nothing selected.
    /// </summary>
    private void CreateNewObject(int prefabIndex)
    {
        SetSelectedObject(null);

        GameObject prefabObj;
        GameObject newObject;

        prefabObj = prefabsArray[prefabIndex] as GameObject;


        var prefabParamsComponent   = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;
        // Example: numAllowed 2 with 2 already placed refuses; numAllowed 0 never refuses.
        if (prefabParamsComponent.numAllowed > 0 && prefabsCountArray[prefabIndex] >= prefabParamsComponent.numAllowed)
            return;

        float yPos = -11.5f;

        if (prefabParamsComponent && prefabParamsComponent.snapToGround) {
            yPos = prefabParamsComponent.snapYOffset;
        }

        // New pieces start at the prefab's minZ, unlike strip clones at -5.
        newObject = BLEEDLevelSaveLoad.CloneObject(prefabObj.name, new Vector3(-7.3f, yPos, prefabParamsComponent.minZ), Quaternion.identity);
        VerifyEditorOverrideParams(newObject);
        prefabsCountArray[prefabIndex]++;

        // Disable script components that are used only at runtime.
        if (newObject) {
            BLEEDLevelSaveLoad.DeleteRuntimeComponents(newObject);

            bool foundCollider = false;
            SetScriptOnColliders(newObject.transform, foundCollider, newObject);

            if (Math.Abs(newObject.transform.localScale.x) < 0.0001f)
                newObject.transform.localScale = new Vector3(1,1,1);

            // The name is reset to the prefab's, so later lookups by name find the prefab.
            newObject.name = prefabObj.name;

            // Assigned directly rather than through SetSelectedObject, so no tint is applied at
            // this point.
            selectedObject = newObject;

            // The highlight is applied once, by Update two frames later, after the new object's
            // own Start has run.
            newObjectNeedsHighlightedCounter = 2;

            // Add to the z-collapsing array.
            StackableObject stackableObject  = new StackableObject();

            stackableObject._object    = newObject;
            stackableObject._zValue    = (int)newObject.transform.position.z;

            stackableObjectArray.Add(stackableObject);
        }
    }

    /// <summary>
    /// Scales red by 0.5 and green by 0.8 on the first renderer found in the object or its
    /// children, then recurses into each child. UnhighlightObject multiplies by 2 and 1.25, the
    /// exact inverses, so calls must come in pairs to restore the original color.
    /// </summary>
    public static void HighlightObject(GameObject obj)
    {
        Renderer objectRenderer = obj.GetComponentInChildren(typeof(Renderer)) as Renderer;

        if (objectRenderer) {
            Color color = objectRenderer.material.color;
            objectRenderer.material.color = new Color(color.r * 0.5f, color.g * 0.8f, color.b, color.a);
        }

        foreach (Transform child in obj.transform) {
            HighlightObject(child.gameObject);
        }
    }

    public static void UnhighlightObject(GameObject obj)
    {
        Renderer objectRenderer = obj.GetComponentInChildren(typeof(Renderer)) as Renderer;

        if (objectRenderer) {
            Color color = objectRenderer.material.color;
            objectRenderer.material.color = new Color(color.r * 2.0f, color.g * 1.25f, color.b, color.a);
        }

        foreach (Transform child in obj.transform) {
            UnhighlightObject(child.gameObject);
        }
    }

    /// <summary>
    /// Sets RGB to zero and keeps alpha. Scaling cannot undo this, so a shaded strip item is
    /// unshaded by replacing it with a fresh clone.
    /// </summary>
    public static void ShadeObject(GameObject obj)
    {
        Renderer objectRenderer = obj.GetComponentInChildren(typeof(Renderer)) as Renderer;

        if (objectRenderer) {
            Color color = objectRenderer.material.color;
            objectRenderer.material.color = new Color(color.r * 0.0f, color.g * 0.0f, color.b * 0.0f, color.a);
        }

        foreach (Transform child in obj.transform) {
            ShadeObject(child.gameObject);
        }
    }

    /// <summary>
    /// Swaps the selection, removing the old object's tint before tinting the new one. Selecting
    /// the same object again returns early, so the tint is never applied twice.
    /// </summary>
    public virtual void SetSelectedObject(GameObject obj)
    {
        if (selectedObject == obj) {
            return;
        }

        // Deselect the last object.
        if (selectedObject) {
            UnhighlightObject(selectedObject);
        }

        selectedObject = obj;

        // Select the new one
        if (selectedObject) {
            HighlightObject(selectedObject);
        }
    }

    /// <summary>
    /// Overwrites a MovingObject's path and timing with the prefab's editor values, both on the
    /// component and in its BLEEDParameters entries. An object that matches no prefab is left as
    /// it is.
    /// </summary>
    private void VerifyEditorOverrideParams(GameObject obj)
    {
        int prefabIndex = FindPrefabIndexByName(obj.name);
        if (prefabIndex < 0)
            return;
        GameObject prefab = prefabsArray[prefabIndex] as GameObject;

        InGameEditorObjectParams prefabParamsComponent = prefab.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;
        MovingObject movingComponent  = obj.GetComponent(typeof(MovingObject)) as MovingObject;
        if (prefabParamsComponent && movingComponent) {
            movingComponent.startPos.x = prefabParamsComponent.movingStartX;
            BLEEDParameters.SetValueByName(obj, "StartX", movingComponent.startPos.x);

            movingComponent.startPos.y = prefabParamsComponent.movingStartY;
            BLEEDParameters.SetValueByName(obj, "StartY", movingComponent.startPos.y);

            movingComponent.endPos.x = prefabParamsComponent.movingEndX;
            BLEEDParameters.SetValueByName(obj, "EndX", movingComponent.endPos.x);

            movingComponent.endPos.y = prefabParamsComponent.movingEndY;
            BLEEDParameters.SetValueByName(obj, "EndY", movingComponent.endPos.y);

            movingComponent.duration = prefabParamsComponent.movingDuration;
            BLEEDParameters.SetValueByName(obj, "Duration", movingComponent.duration);

            movingComponent.startDelay = prefabParamsComponent.movingStartDelay;
            BLEEDParameters.SetValueByName(obj, "StartDelay", movingComponent.startDelay);

            movingComponent.cycleDelay = prefabParamsComponent.movingCycleDelay;
            BLEEDParameters.SetValueByName(obj, "CycleDelay", movingComponent.cycleDelay);
        }
    }

    private void CollapseObjectZValues()
    {
    }

    /// <summary>
    /// Linear search that returns the index of the first prefab with an exactly equal name, or -1.
    /// Clones must keep the prefab's name to match.
    /// </summary>
    public virtual int FindPrefabIndexByName(String name)
    {
        int i = 0;
        foreach (GameObject prefab in prefabsArray)
        {
            if (prefab.name == name) {
                return i;
            }
            ++i;
        }

        return -1;
    }

    /// <summary>
    /// Walks the transform tree depth-first. Each node with a Collider gets an
    /// InGameEditorDragObject whose hostObject is the root, so a hit on any child collider refers
    /// to the whole piece. Returns true if the incoming flag was true or a collider was found in
    /// the subtree.
    /// </summary>
    public static bool SetScriptOnColliders(Transform tr, bool foundCollider, GameObject hostObject)
    {
        GameObject obj = tr.gameObject;
        Collider collider = obj.GetComponent(typeof(Collider)) as Collider;
        if (collider)
        {
            obj.AddComponent(typeof(InGameEditorDragObject));
            InGameEditorDragObject dragObject = obj.GetComponent(typeof(InGameEditorDragObject)) as InGameEditorDragObject;

            dragObject.hostObject = hostObject;

            foundCollider = true;
        }

        foreach (Transform child in tr)
        {
            foundCollider = SetScriptOnColliders(child, foundCollider, hostObject);
        }

        return foundCollider;
    }

    /// <summary>
    /// Picks the strip category: baskets until one is placed, then characters, then the other
    /// pieces.
    /// </summary>
    private void DetermineCorrectScrollbarMode()
    {
        if (!basketPlaced)
            scrollbarMode = InGameEditorScrollbarModeEnum.Baskets;
        else if (!characterPlaced)
            scrollbarMode = InGameEditorScrollbarModeEnum.Characters;
        else
            scrollbarMode = InGameEditorScrollbarModeEnum.Other;
    }

    /// <summary>
    /// Rebuilds the strip for the current mode. It deletes the old clones, resets scrolling to 0
    /// and counts valid prefabs, at most 100. It then sizes the slot arrays to that count and fills
    /// each slot with a clone, its screen position and its prefab index. The fill pass repeats the
    /// counting pass's search order, so it finds the same prefabs.
    /// </summary>
    private void RepopulateScrollbar()
    {
        int i = 0;

        if (scrollbarObjectArray != null)
        {
            // Delete the objects in the scrollbar
            for (i = 0; i < scrollbarObjectArray.Length; ++i)
            {
                BLEEDLevelSaveLoad.DeleteObject(scrollbarObjectArray[i]);
                scrollbarObjectArray[i] = null;
            }
        }

        numScrollbarObjects = 0;
        scrollbarScrollOffsetX = 0.0f;
        scrollbarDesiredScrollOffsetX = 0.0f;
        scrollbarMaxScrollOffsetX = 0.0f;

        // Count the number of scrollbar objects first.
        int nextPrefabIndex = FindNextValidPrefabIndex(0);
        while (nextPrefabIndex >= 0 && numScrollbarObjects < 100)
        {
            ++numScrollbarObjects;

            nextPrefabIndex = FindNextValidPrefabIndex(nextPrefabIndex + 1);
        }

        var scrollbarItem1Component    = DPGame.gFronEnd.uiComponentHash["EditorScrollbarItem1"] as UIComponent;
        var scrollbarItem2Component    = DPGame.gFronEnd.uiComponentHash["EditorScrollbarItem2"] as UIComponent;
        float scrollbarSlotPitch    = scrollbarItem2Component.rect.x - scrollbarItem1Component.rect.x;

        scrollbarObjectArray = new GameObject[numScrollbarObjects];
        scrollbarObjectPositionArray = new Vector3[numScrollbarObjects];
        scrollbarObjectPrefabIndexArray = new int[numScrollbarObjects];

        nextPrefabIndex = -1;
        i   = 0;
        while (i < numScrollbarObjects)
        {
            nextPrefabIndex = FindNextValidPrefabIndex(nextPrefabIndex + 1);

            InGameEditorObjectParams prefabParamsComponent    = null;
            GameObject prefabObj  = null;

            scrollbarObjectPrefabIndexArray[i] = nextPrefabIndex;
            scrollbarObjectArray[i] = CreateNewScrollbarObject(nextPrefabIndex);
            // Slot i sits i pitches to the right of the first slot rect, at z 90.
            scrollbarObjectPositionArray[i] = new Vector3(scrollbarItem1Component.rect.x + (scrollbarSlotPitch * i), scrollbarItem1Component.rect.y, 90.0f);

            prefabObj = prefabsArray[nextPrefabIndex] as GameObject;

            prefabParamsComponent = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;
            if (prefabParamsComponent.numAllowed > 0 && prefabsCountArray[nextPrefabIndex] >= prefabParamsComponent.numAllowed)
            {
                Debug.Log("ShadingObject:" + scrollbarObjectArray[i]);
                ShadeObject(scrollbarObjectArray[i]);
            }

            ++i;
        }

        needShadeUnavailableObjectsCounter = 2;

        // Calculate the max scroll offset
        scrollbarMaxScrollOffsetX = Math.Max(0.0f, (numScrollbarObjects * scrollbarSlotPitch) + scrollbarSlotPitch - Screen.width);
    }

    /// <summary>
    /// Accepts only a z greater than the stored one, then flags collapsing and restarts the
    /// iteration count. Example: with -10000 stored, a call with -3 stores -3, and a later call
    /// with -5 changes nothing.
    /// </summary>
    public virtual void SetMaxCollapseObjectZ(int newZ)
    {
        // We can only collapse lower.
        if (newZ > maxCollapseObjectZ)
        {
            maxCollapseObjectZ = newZ;
            collapsingInProgress    = true;
            collapsingIterations    = 0;
        }
    }

    /// <summary>
    /// Removes the selected object from the level and from the editor's bookkeeping; selectedObject
    /// must be set, and both callers check it. Deleting a basket or character reopens that category
    /// in the strip. Deleting a limited piece that falls back under its limit recreates its strip
    /// slots unshaded.
    /// </summary>
    public virtual void DeleteSelectedObject()
    {
        int prefabIndex = FindPrefabIndexByName(selectedObject.name);
        GameObject prefabObj = prefabsArray[prefabIndex] as GameObject;
        InGameEditorObjectParams prefabParamsComponent = prefabObj.GetComponent(typeof(InGameEditorObjectParams)) as InGameEditorObjectParams;

        if (prefabIndex > -1)
            prefabsCountArray[prefabIndex]--;
        if (prefabParamsComponent.editorScrollbarMode == InGameEditorScrollbarModeEnum.Baskets)
        {
            basketPlaced    = false;
            DetermineCorrectScrollbarMode();
            RepopulateScrollbar();
        }
        else if (prefabParamsComponent.editorScrollbarMode == InGameEditorScrollbarModeEnum.Characters)
        {
            characterPlaced = false;
            DetermineCorrectScrollbarMode();
            RepopulateScrollbar();
        }
        else if (prefabParamsComponent.numAllowed > 0 && prefabsCountArray[prefabIndex] < prefabParamsComponent.numAllowed)
        {
            // Every slot showing this prefab gets a fresh, unshaded clone.
            for (int slot = 0; slot < numScrollbarObjects; ++slot)
            {
                if (scrollbarObjectPrefabIndexArray[slot] == prefabIndex)
                {
                    BLEEDLevelSaveLoad.DeleteObject(scrollbarObjectArray[slot]);
                    scrollbarObjectArray[slot] = CreateNewScrollbarObject(prefabIndex);
                }
            }
        }

        // The z is read before the object is destroyed, then handed to SetMaxCollapseObjectZ.
        float zPos    = selectedObject.transform.position.z;
        RemoveStackableObject(selectedObject);

        BLEEDLevelSaveLoad.DeleteObject(selectedObject);
        Destroy(selectedObject);

        SetMaxCollapseObjectZ((int)zPos);

        selectedObject  = null;
        dirty           = true;
    }

    /// <summary>
    /// Linear search by object. Returns null if the object was never registered.
    /// </summary>
    public virtual StackableObject GetStackableObject(GameObject placedObject)
    {
        foreach (StackableObject stackObj in stackableObjectArray)
        {
            if (stackObj._object == placedObject)
            {
                return stackObj;
            }
        }

        return null;
    }

    /// <summary>
    /// Removes the first entry for the object and stops, so the list is not enumerated again after
    /// it changes.
    /// </summary>
    public virtual void RemoveStackableObject(GameObject placedObject)
    {
        int i = 0;

        foreach (StackableObject stackObj in stackableObjectArray)
        {
            if (stackObj._object == placedObject)
            {
                stackableObjectArray.RemoveAt(i);
                break;
            }
            ++i;
        }
    }
}
