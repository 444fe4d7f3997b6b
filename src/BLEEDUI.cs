/*
 * Draws the edit-state toolbar, the scale, Z and parameter editors for the selected object, the
 * placed-object list and a cursor readout, and routes mouse clicks into the scene. Each OnGUI pass
 * rebuilds guiRects from every AddGuiRect. Update then tests each click against guiRects, and
 * clicks that miss all of them are raycast into the scene. Selection state is static and shared
 * with BLEEDUndo and BLEEDPrefabSelection, which call SelectObject and DeselectSelectedObject.
 * Edits go through InputMode and a text buffer, and every committed change that alters a value is
 * pushed to BLEEDUndo.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Plain rectangle kept in guiRects, so mouse points can be tested against GUI areas outside OnGUI.
/// </summary>
[System.Serializable]   // serializable class means you can see the content of variables in Inspector view

public class RectObject
{
	public float x;
	public float y;
	public float w;
	public float h;
	
	public RectObject(float _x, float _y, float _w, float _h)
	{
		x = _x;
		y = _y;
		w = _w;
		h = _h;
	}
}

[System.Serializable]
public class BLEEDUI : MonoBehaviour  {

	//possible tool mode
    public Texture2D imgMove0;
    public Texture2D imgMove1;
    public Texture2D imgRotate0;
    public Texture2D imgRotate1;
    public Texture2D imgList0;
    public Texture2D imgList1;


    public Texture2D imgUndo0;
    public Texture2D imgUndo1;
    public Texture2D imgRedo0;
    public Texture2D imgRedo1;

		
    public Texture2D imgFlip0;
    public Texture2D imgFlip1;
	
	
	// bool to say if holding down click button
	static bool bHolding = false;
	
	/// <summary>
	/// Created in Start, so Start must run before OnGUI or any click; IsConsumedByGui tests mouse
	/// points against it.
	/// </summary>
	static ArrayList guiRects;
	
	// in edit mode, the current selected object
	static public GameObject selectedObject;
	static bool bListView  = false;
	
	/// <summary>
	/// Set to 0 by the move button and 1 by the rotate button; most other actions reset it to 0.
	/// </summary>
	static public int ToolMode = 0;
	/// <summary>
	/// Which field is being edited: 0 none, 1 scale x and y, 2 position z, 10 the parameter at
	/// BLEEDParamIdx.
	/// </summary>
	static public int InputMode = 0;
	/// <summary>
	/// Holds the typed text across OnGUI calls while InputMode is nonzero; uiInputVal2 is used only
	/// for scale y.
	/// </summary>
	static string uiInputVal = ""; //user input in GUI
	static string uiInputVal2 = ""; //user input in GUI
	static int BLEEDParamIdx = 0;
	
    Vector2 scrollViewVector1 = Vector2.zero;
	Vector2 scrollViewVector2 = Vector2.zero;
	
	
   
   
    public virtual void Start () {
		guiRects = new ArrayList();
	}

	// Add GUI Rectangle
	public virtual Rect AddGuiRect(float x, float y, float w, float h){
		RectObject rect = new RectObject(x,y,w,h);
		guiRects.Add(rect);
		return new Rect (rect.x,rect.y,rect.w,rect.h);
	}
	public virtual void OnGUI () {
        BLEEDUndoBlock undoBlock = null;	// store temporay undo/redo block

		// To asign mouse touch/click to GUI, add the gui to rectangles.
		guiRects.Clear();
		
		if(BLEEDLevelSaveLoad._editMode)	// only show the GUI when its in edit mode.
		{
			if(BLEEDLevelSaveLoad.UIState == UISTATE.EDIT)
			{
				var buttonRect = AddGuiRect(Screen.width-300, Screen.height-50, 40, 40);
                if (GUI.Button(buttonRect, (selectedObject == null)?imgFlip0:imgFlip1))
                {
                    ToolMode = 0;
					InputMode = 0;
					if(selectedObject !=null)
					{
                        // Turns 180 degrees about Y and negates the z scale. The undo block needs
                        // no data, because applying the same flip again sums the rotation to 360
                        // and restores the sign.
                        selectedObject.transform.rotation *= Quaternion.Euler(0, 180, 0);
						Vector3 flippedScale = selectedObject.transform.localScale;
						flippedScale.z = -flippedScale.z;
						selectedObject.transform.localScale = flippedScale;
						
						undoBlock = new BLEEDUndoBlock();
						undoBlock.type = UNDOTYPE.FLIP;
						undoBlock.obj = selectedObject;
						BLEEDUndo.AddUndoBlock(undoBlock);
					}
				}
				
				
				
				buttonRect = AddGuiRect(Screen.width-250, Screen.height-50, 40, 40);
		        // Ctrl+Z works alongside the button. Only the left Control key is checked. OnGUI runs
		        // once for each GUI event, so the keys are read in the frame's one Repaint alone.
		        if (GUI.Button(buttonRect, (BLEEDUndo.IsUndo()?imgUndo1:imgUndo0)) || (Event.current.type == EventType.Repaint && Input.GetKeyDown(KeyCode.Z) && Input.GetKey(KeyCode.LeftControl)) )
                {
                    ToolMode = 0;
                    InputMode = 0;
					BLEEDUndo.Undo();
           		}
				buttonRect = AddGuiRect(Screen.width-200, Screen.height-50, 40, 40);
		        if (GUI.Button(buttonRect, (BLEEDUndo.IsRedo()?imgRedo1:imgRedo0)) || (Event.current.type == EventType.Repaint && Input.GetKeyDown(KeyCode.Y) && Input.GetKey(KeyCode.LeftControl)) )
                {
                    ToolMode = 0;
                    InputMode = 0;
					BLEEDUndo.Redo();
           		}
				
				
				buttonRect = AddGuiRect(Screen.width-100, Screen.height-50, 40, 40);
		        if (GUI.Button(buttonRect, (ToolMode==0)?imgMove1:imgMove0))
		            ToolMode = 0;
		
		        buttonRect = AddGuiRect(Screen.width-50, Screen.height-50, 40, 40);
		        if (GUI.Button(buttonRect, (ToolMode==0)?imgRotate0:imgRotate1))
		            ToolMode = 1;
		
		        buttonRect = AddGuiRect(Screen.width-150, Screen.height-50, 40, 40);
		        if (GUI.Button(buttonRect, (!bListView)?imgList0:imgList1))
		            ToggleListView();
		
				
				
				
				if(selectedObject!=null)
				{
					// Escape drops the edit without applying the typed text.
					if (InputMode != 0 && Input.GetKeyDown(KeyCode.Escape))
						InputMode = 0;
						
					var width = 120;
					var height = 90;
					var boxY = Screen.height - height-60;
					var boxX = Screen.width - width-10;
					var boxRect = AddGuiRect(boxX, boxY, width, height);
					GUI.Box(boxRect,"");
					GUI.Box(boxRect,""+selectedObject.name);
					
					if(InputMode==1)
					{
						// Enter also commits. Setting InputMode back to 0 in the commit stops
						// later OnGUI events of the same frame, where GetKeyDown is still true,
						// from committing again.
						if (GUI.Button(new Rect(boxX+10, boxY+30, 40, 20), "Scale:") || EnterKey() )
						{
							Vector3 oldScale = selectedObject.transform.localScale;
							// Both typed values are clamped to 0.0001..100, so "250" becomes 100
							// and "0" becomes 0.0001; z scale is left unchanged.
							selectedObject.transform.localScale = new Vector3(Mathf.Clamp(UnityScript.Lang.UnityBuiltins.parseFloat(uiInputVal), 0.0001f, 100), Mathf.Clamp(UnityScript.Lang.UnityBuiltins.parseFloat(uiInputVal2), 0.0001f, 100), selectedObject.transform.localScale.z);
							InputMode = 0;
							
							// Only a real change gets an undo block, so confirming the same value
							// does not empty the redo stack.
							if(oldScale != selectedObject.transform.localScale)
							{
								undoBlock = new BLEEDUndoBlock();
								undoBlock.type = UNDOTYPE.SCALE;
								undoBlock.obj = selectedObject;
								undoBlock.oldData = new Vector3Object(oldScale);
								undoBlock.newData = new Vector3Object(selectedObject.transform.localScale);
								BLEEDUndo.AddUndoBlock(undoBlock);
							}
						}
						// The width-60 = 60 pixel area is split into two 30 pixel fields for x and
						// y.
						uiInputVal = GUI.TextField(new Rect(boxX+50, boxY+30, (width-60)/2, 20), uiInputVal);
						uiInputVal2 = GUI.TextField(new Rect(boxX+50+(width-60)/2, boxY+30, (width-60)/2, 20), uiInputVal2);
					}
					else 
					{
						GUI.Label(new Rect(boxX+10, boxY+30, width-20, 20), "Scale:");
						if (GUI.Button(new Rect(boxX+50, boxY+30, width-60, 20), selectedObject.transform.localScale.x + " , " + selectedObject.transform.localScale.y))
						{
							InputMode = 1;
							uiInputVal = selectedObject.transform.localScale.x.ToString();
							uiInputVal2 = selectedObject.transform.localScale.y.ToString();
						}
						
					}
					
					if(InputMode==2)
					{
						if (GUI.Button(new Rect(boxX+10, boxY+60, 40, 20), "Z:") || EnterKey() )
						{
							InputMode = 0;
							var oldPosition = selectedObject.transform.position;
							Vector3 newPosition = selectedObject.transform.position;
							// Only z is editable here, clamped to -1000..1000.
							newPosition.z = Mathf.Clamp(UnityScript.Lang.UnityBuiltins.parseFloat(uiInputVal), -1000,1000);
							selectedObject.transform.position = newPosition;
							
							if(oldPosition != selectedObject.transform.position)
							{
								undoBlock = new BLEEDUndoBlock();
								undoBlock.type = UNDOTYPE.POSITION;
								undoBlock.obj = selectedObject;
								undoBlock.oldData = new Vector3Object(oldPosition);
								undoBlock.newData = new Vector3Object(selectedObject.transform.position);
								BLEEDUndo.AddUndoBlock(undoBlock);
							}
						}
						uiInputVal = GUI.TextField(new Rect(boxX+50, boxY+60, width-60, 20), uiInputVal);
					}
					else 
					{
						GUI.Label(new Rect(boxX+10, boxY+60, 40, 20), "Z:");
						if (GUI.Button(new Rect(boxX+50, boxY+60, width-60, 20), selectedObject.transform.position.z.ToString()))
						{
							InputMode = 2;
							uiInputVal = selectedObject.transform.position.z.ToString();
						}
					}
				
					
					BLEEDParam[] parameters = BLEEDParameters.GetParameters(selectedObject);
					if(parameters!=null)
					{		
						// Each row takes 25 pixels, so the scroll content is rows*25 high. For
						// example, 8 parameters give 200 pixels, more than the 115 pixel view, so
						// the list scrolls.
						float totalHeight = parameters.Length*25;
						var paramsWidth = 120;
						var paramsHeight = 140;
						var paramsY = Screen.height - height-60 - 150;
						var paramsX = Screen.width - width-10;
						// Only the outer box is registered. The scroll view spans paramsY+25 to
						// paramsY+140 inside it, so clicks on rows are covered too.
						var paramsRect = AddGuiRect(paramsX, paramsY, paramsWidth, paramsHeight);
		            	GUI.Box(paramsRect, "");
		            	GUI.Box(paramsRect, ""+selectedObject.name);
						
						scrollViewVector1 = GUI.BeginScrollView (new Rect (paramsX, paramsY+25, paramsWidth, paramsHeight-25), scrollViewVector1, new Rect (0, 0, paramsWidth - 20, totalHeight));
						
						var y = 0;
						var i = 0;
						
						foreach(BLEEDParam parameter in parameters)
						{
							// Every row shows a label and a value button, except the row being
							// edited when InputMode is 10.
							if(InputMode != 10 || BLEEDParamIdx != i)
							{
								GUI.Label(new Rect(5, y, paramsWidth-50, 22), parameter.name);
								// A nonempty stringValue is shown in place of the numeric value.
								if (GUI.Button(new Rect(paramsWidth-50, y, 40, 22), (parameter.stringValue!=""?parameter.stringValue:parameter.value.ToString())))
								{
									InputMode = 10;
									BLEEDParamIdx = i;
									if(parameter.stringValue=="")
										uiInputVal = parameter.value.ToString();
									else
										uiInputVal = parameter.stringValue;
								}
							}
							else
							{
								if (GUI.Button(new Rect(5, y, paramsWidth-60, 22), parameter.name) || EnterKey())
								{
									// The copy taken before the edit becomes the undo block's
									// oldData.
									BLEEDParam oldParam = parameter.Clone();
									// If parsing throws, the text is kept as a string parameter
									// with value 0; on success any earlier string is cleared.
									try {
										parameter.value = UnityScript.Lang.UnityBuiltins.parseFloat(uiInputVal);
										parameter.stringValue = "";
									} catch(Exception) {
										parameter.value = 0;
										parameter.stringValue = uiInputVal;
									}
									
									InputMode = 0;
									
									if(oldParam.stringValue!=parameter.stringValue || oldParam.value != parameter.value)
									{
										undoBlock = new BLEEDUndoBlock();
										undoBlock.type = UNDOTYPE.PARAM;
										undoBlock.obj = selectedObject;
										undoBlock.oldData = oldParam;
										undoBlock.newData = parameter.Clone();
										BLEEDUndo.AddUndoBlock(undoBlock);
									}
								}
								uiInputVal = GUI.TextField(new Rect(paramsWidth-50, y, 40, 22), uiInputVal);
							}
							y += 25;
							i++;
						}
						GUI.EndScrollView();
					}		
				}
            
				if(bListView)
				{
					var placedObjects = BLEEDLevelSaveLoad.GetPlacedObjectArrayByRef();
				
					// 25 pixels per row, as in the parameter panel.
					float listContentHeight = placedObjects.Count*25;
					var listWidth = 180;
					var listHeight = 380;
					var listY = 50;
					var listX = 10;
					var listRect = AddGuiRect(listX, listY, listWidth, listHeight);
		            GUI.Box(listRect, "");
					
					var style = new GUIStyle();
					style.alignment = TextAnchor.UpperCenter;
					style.fontStyle = FontStyle.Bold;
					
					style.normal.textColor = Color.white;
		            GUI.Label(new Rect(listX, listY, listWidth, 25), "Placed Objects",style);
					
					
					if (GUI.Button(new Rect(listX+listWidth-120, listY+listHeight-20, 120, 20), "Delete Selected"))
						BLEEDLevelSaveLoad.DeleteObject(selectedObject);
					
					
					// The view leaves 25 pixels at the top for the title and 25 at the bottom for
					// the delete button.
					scrollViewVector2 = GUI.BeginScrollView (new Rect (listX, listY+25, listWidth, listHeight-25-25), scrollViewVector2, new Rect (0, 0, listWidth - 20, listContentHeight));
					
					float rowY = 0.0f;
					var rowIndex = 0;
					foreach(GameObject placedObject in placedObjects)
					{
						if (GUI.Button(new Rect(10, rowY, 140, 20), placedObject.name))
							SelectObject(placedObject);
						rowY +=25;
						rowIndex++;
					}
					GUI.EndScrollView();
							
				}
				
				// Shown rounded to two decimals, so 3.14159 becomes Mathf.Round(314.159)/100 =
				// 3.14.
				var cursorWorld = BLEEDEditorCamera.BLEEDCamera.ScreenToWorldPoint(Input.mousePosition);
				GUI.Box(new Rect(20, Screen.height-20, 110, 20), "X:"+(Mathf.Round(cursorWorld.x*100)/100) + " Y:"+(Mathf.Round(cursorWorld.y*100)/100));
			}
			else
			{
				// Outside edit state the tool falls back to move.
				ToolMode = 0;
			}
		}
	}

	public virtual void ToggleListView(){
		if(bListView)
			bListView = false;
		else bListView = true;
	}
    public virtual void Update () {
		var touchCount = Input.touchCount;
		// Two or more touches skip click handling.
		if(touchCount<2)
		{
			if(Input.GetKeyDown("mouse 0"))	// Touch Down
		    	OnTouchDown(Input.mousePosition);
	        else if(Input.GetKeyUp("mouse 0"))	// Touch Up
		    	OnTouchUp(Input.mousePosition);
		}
	}
		
	public static void SelectObject(GameObject obj)
	{
		// Reselecting the same object does nothing, so its tint is not applied twice.
		if(selectedObject == obj)
			return;
		// A field being edited belongs to the old selection.
		InputMode = 0;
		// The old object's colors are restored before the new one is tinted.
		DeselectSelectedObject();
		selectedObject = obj;
		HighlightObject(selectedObject);
	}


	public static void DeselectSelectedObject()
	{
		if(selectedObject)
		{
			UnhighlightObject(selectedObject);
        	selectedObject = null;
		}
	}

	/// <summary>
	/// Scales red by 0.5 and green by 0.8 on the first renderer found, then recurses into each
	/// child. UnhighlightObject multiplies by 2 and 1.25, the inverses, so red 0.6 goes to 0.3 and
	/// back to 0.6.
	/// </summary>
	public static void HighlightObject(GameObject obj)
	{
		Renderer renderer = obj.GetComponentInChildren(typeof(Renderer)) as Renderer; 
		if(renderer)
		{
			Color col = renderer.material.color;
			renderer.material.color = new Color(col.r*0.5f,col.g*0.8f,col.b,col.a);
		}
		foreach (Transform child in obj.transform) {
			HighlightObject(child.gameObject);
		}
	}
	public static void UnhighlightObject(GameObject obj)
	{
		Renderer renderer = obj.GetComponentInChildren(typeof(Renderer)) as Renderer; 
		if(renderer)
		{
			Color col = renderer.material.color;
			renderer.material.color = new Color(col.r*2.0f,col.g*1.25f,col.b,col.a);
		}
		foreach (Transform child in obj.transform) {
		    UnhighlightObject(child.gameObject);
		}
	}
  
	
	/// <summary>
	/// True only in the frame in which Return or keypad Enter goes down.
	/// </summary>
	public static bool EnterKey()
	{
		var pressed = Input.GetKeyDown(KeyCode.Return);
		if(!pressed)
			pressed = Input.GetKeyDown(KeyCode.KeypadEnter);
		return pressed;
		
	}
	
	//Check the 'pt' mouse position whether its being consumed by UI button or not. used for determine click events.
	public static bool IsConsumedByGui(Vector2 pt)
	{
		// Input.mousePosition counts y from the bottom and GUI rects count from the top, so y is
		// flipped. On a 600 pixel screen, a click at y 30 becomes 570, inside the buttons'
		// 550..590 band.
		pt.y = Screen.height - pt.y;
		foreach (RectObject rect in guiRects) 
		{
			// Left and top edges count as inside; right and bottom edges do not.
			if(pt.x <rect.x || pt.x >= rect.x+rect.w ||
				pt.y <rect.y || pt.y >= rect.y+rect.h)
			{}
			else
				return true;
		}
		return false;
	}

	// Mouse up and down events, returns whether they have clicked on GUI or not.
	public static bool OnTouchDown(Vector2 pt)
	{
		if(BLEEDLevelSaveLoad._editMode)
		{
			if(BLEEDLevelSaveLoad.UIState == UISTATE.EDIT)
	        {
				if(IsConsumedByGui(pt))
					return false;

				// The hit object and its children are checked for both drag script types, and each
				// one found gets OnClickDown.
				Ray ray = BLEEDEditorCamera.BLEEDCamera.ScreenPointToRay(pt);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					GameObject hitObject = hit.collider.gameObject;
					BLEEDDragNDrop dragNDrop = hitObject.GetComponentInChildren(typeof(BLEEDDragNDrop)) as BLEEDDragNDrop;
					if(dragNDrop)
						dragNDrop.OnClickDown();
					BLEEDDragObject dragObject = hitObject.GetComponentInChildren(typeof(BLEEDDragObject)) as BLEEDDragObject;
					if(dragObject)
						dragObject.OnClickDown();
				}
				// Read after the click handlers have run, so whatever they set on this click is
				// seen. With no dragged object, the selection is cleared and the tool reset to
				// move.
				if(!BLEEDDragObject.draggedObject)
				{
					DeselectSelectedObject();
					ToolMode = 0;
				}
			}
		}
		return true;
	}
    /// <summary>
    /// Both paths return false.
    /// </summary>
    public static bool OnTouchUp(Vector2 pt)
	{
		if(BLEEDLevelSaveLoad._editMode)
		{
			if(BLEEDLevelSaveLoad.UIState == UISTATE.EDIT)
	        {
				if (IsConsumedByGui(pt))
				{
					return false;
			    }
			}
		}
		return false;
	}

}
