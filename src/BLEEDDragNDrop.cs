/*
 * Clicking this object clones the object named like its host at the mouse's world position and
 * starts dragging the clone at once. The creation is recorded for undo.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BLEEDDragNDrop : MonoBehaviour
{
	public GameObject hostObject;
	
	
	public BLEEDDragNDrop(){}
	
	public virtual void OnClickDown (){
		if(!(hostObject)){
			hostObject = gameObject;
		}
		
		BLEEDUI.ToolMode = 0;
		BLEEDUI.InputMode = 0;
		
		Vector2 mousePosition = Input.mousePosition;
		Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, -Camera.main.transform.position.z));
		GameObject cloned = BLEEDLevelSaveLoad.CloneObject(hostObject.name, position, Quaternion.identity);
		BLEEDDragObject dragScript = cloned.GetComponent(typeof(BLEEDDragObject)) as BLEEDDragObject;
		// Set before the clone's OnClickDown so its release adds no move or rotate undo blocks;
		// the NEW block below covers the whole action.
		BLEEDDragObject.skipUndo = true;
		dragScript.OnClickDown();
		BLEEDUndoBlock undo = new BLEEDUndoBlock();
		undo.type = UNDOTYPE.NEW;
		undo.obj = cloned;
		BLEEDUndo.AddUndoBlock(undo);
	}
	
	public virtual void OnClickUp (){}
	
	public virtual void Main (){}
	
	
}
