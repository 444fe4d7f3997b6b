/*
 * Lets the editor pick up an object with the mouse and move it until the left button comes up, or
 * rotate it instead when BLEEDUI.ToolMode isn't 0. OnClickDown stores the start pose and the grab
 * offset, Update follows the mouse while canMove is set, and OnClickUp turns any change into undo
 * blocks. An alt-click duplicates the object and its parameters and drags the copy instead, and
 * the static flags pass that choice between instances.
 */
using UnityEngine;

[System.Serializable]
public class BLEEDDragObject : MonoBehaviour
{
	public static GameObject draggedObject;
	public GameObject hostObject;
	public Camera cam;
	private bool canMove;
	private Vector3 offset;
	private float screenXOffset;
	private Vector3 _prevPosition;
	private Quaternion _prevRotation;
	public static bool skipUndo;
	public static bool noClone;
	
	public BLEEDDragObject(){}
	
	static BLEEDDragObject (){
		skipUndo = false;
		noClone = false;
	}
	
	public virtual void Awake (){
		if(!(cam)){
			cam = Camera.main;
		}
		if(!(cam)){
			Debug.LogError("Can't find camera tagged MainCamera");
		}
	}
	
	public virtual void Start (){
		if(!(hostObject)){
			hostObject = gameObject;
		}
	}
	
	public virtual void OnClickDown (){
		// With alt held, the first call clones. Setting noClone before calling the clone's
		// OnClickDown sends that nested call down the drag branch, which then clears noClone
		// again.
		if(Input.GetKey("left alt") && !noClone && BLEEDUI.ToolMode == 0){
			GameObject cloned = BLEEDLevelSaveLoad.CloneObject(
				hostObject.name, hostObject.transform.position, hostObject.transform.rotation);
			cloned.transform.localScale = hostObject.transform.localScale;
			
			BLEEDParam[] parameters = BLEEDParameters.GetParameters(hostObject);
			if(parameters != null && parameters.Length > 0){
				for( int i = 0; i < parameters.Length; i++) {
					BLEEDParameters.SetValueByName(cloned, parameters[i].name, parameters[i].value);
					BLEEDParameters.SetStringValueByName(cloned, parameters[i].name, parameters[i].stringValue);
				}
			}
			BLEEDDragObject dragScript = cloned.GetComponent(typeof(BLEEDDragObject)) as BLEEDDragObject;
			BLEEDDragObject.skipUndo = true;
			BLEEDDragObject.noClone = true;
			dragScript.OnClickDown();
			BLEEDUndoBlock undo = new BLEEDUndoBlock();
			undo.type = UNDOTYPE.NEW;
			undo.obj = cloned;
			BLEEDUndo.AddUndoBlock(undo);
		}else{
			noClone = false;
			canMove = true;
			if(BLEEDUI.selectedObject != hostObject){
				BLEEDUI.ToolMode = 0;
				BLEEDUI.InputMode = 0;
				BLEEDUI.SelectObject(hostObject);
			}
			draggedObject = hostObject;
			// The start pose is kept so OnClickUp can tell whether anything changed and can build
			// the old data for undo.
			_prevPosition = hostObject.transform.position;
			_prevRotation = hostObject.transform.rotation;
			Vector2 mousePosition = Input.mousePosition;
			// This is mouse x minus the current z angle. Update then rotates by mouse x minus
			// angle minus this offset, so the angle tracks the mouse's horizontal travel. For
			// example, a click at x 300 with angle 20 gives offset 280, and at x 310 the step is
			// 310-20-280 = 10 degrees.
			screenXOffset = mousePosition.x - hostObject.transform.rotation.eulerAngles.z;
			Vector3 pickLocation = cam.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, -cam.transform.position.z));
			// This is the grab point relative to the pivot, so the same spot of the object stays
			// under the cursor instead of the pivot jumping to it.
			offset = pickLocation - hostObject.transform.position;
		}
	}
	
	public virtual void OnClickUp (){
		canMove = false;
		draggedObject = null;
		BLEEDUndoBlock undo = null;
		// Position and rotation changes each get their own block, so a drag that changes both
		// pushes two.
		if(!(skipUndo)){
			if(_prevPosition != hostObject.transform.position){
				undo = new BLEEDUndoBlock();
				undo.type = UNDOTYPE.POSITION;
				undo.obj = hostObject;
				undo.newData =new Vector3Object(hostObject.transform.position);
				undo.oldData =new Vector3Object(_prevPosition);
				BLEEDUndo.AddUndoBlock(undo);
			}
			if(_prevRotation != hostObject.transform.rotation){
				undo = new BLEEDUndoBlock();
				undo.type = UNDOTYPE.ROTATION;
				undo.obj = hostObject;
				undo.newData =new QuaternionObject(hostObject.transform.rotation);
				undo.oldData =new QuaternionObject(_prevRotation);
				BLEEDUndo.AddUndoBlock(undo);
			}
		}
		skipUndo = false;
	}
	
	public virtual void Update (){
		if(canMove){
			if(Input.GetKeyUp("mouse 0")){
				OnClickUp();
			}else{
				Vector3 mousePosition = Input.mousePosition;
				if(BLEEDUI.ToolMode == 0){
					Vector3 pickLocation = cam.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, -cam.transform.position.z));
					Vector3 pos = hostObject.transform.position;
					pos.x = pickLocation.x - offset.x;
					hostObject.transform.position = pos;
					pos = hostObject.transform.position;
					pos.y = pickLocation.y - offset.y;
					hostObject.transform.position = pos;
					// Shift snaps both axes to whole world units after the move, so 3.6 becomes 4.
					if(Input.GetKey("left shift")){
						int snappedX = Mathf.RoundToInt(hostObject.transform.position.x);
						pos = hostObject.transform.position;
						pos.x = snappedX;
						hostObject.transform.position = pos;
						int snappedY = Mathf.RoundToInt(hostObject.transform.position.y);
						pos = hostObject.transform.position;
						pos.y = snappedY;
						hostObject.transform.position = pos;
					}
				}else{
					hostObject.transform.Rotate(new Vector3(0, 0, mousePosition.x - hostObject.transform.rotation.eulerAngles.z - screenXOffset));
					if(Input.GetKey("left shift")){
						// Shift takes off the remainder of the angle modulo 15, snapping down to a
						// multiple of 15 degrees. For example, 37 turns back by 7 to 30.
						hostObject.transform.Rotate(new Vector3(0, 0, -hostObject.transform.rotation.eulerAngles.z % 15));
					}
				}
			}
		}
	}
	
	public virtual void Main (){}
}
