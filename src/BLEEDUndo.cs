/*
 * Two stacks of BLEEDUndoBlock record editor changes. AddUndoBlock pushes a new change and empties
 * the redo stack. Undo pops a block, applies its oldData and moves it to the redo stack; Redo does
 * the reverse with newData. Deleted objects and undone creations stay in the scene inactive, so
 * emptying a stack destroys those that can no longer come back.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class BLEEDUndo : UnityEngine.MonoBehaviour {
	private static Array undoStack = new Array();
	private static Array redoStack = new Array();
	
	public static void Init() {
		EmptyUndoBuffer();
		EmptyRedoBuffer();
	}
	
	public static void AddUndoBlock( BLEEDUndoBlock block ) {
		// A fresh change invalidates the redo history.
		EmptyRedoBuffer();
		undoStack.push(block);
		
	}
	
	public static void EmptyUndoBuffer() {
		foreach( object entry in undoStack)
		{
			BLEEDUndoBlock block = entry as BLEEDUndoBlock;
			// A deleted object is only deactivated while its block exists; once the block is
			// dropped it cannot be restored, so it is destroyed.
			if(block.type == UNDOTYPE.DELETE)
			{
				if(block.obj)
					UnityEngine.Object.Destroy(block.obj);
			}
		}
		undoStack.Clear();
	}
	
	public static void EmptyRedoBuffer() {
		foreach( object entry in redoStack)
		{
			BLEEDUndoBlock block = entry as BLEEDUndoBlock;
			// An undone creation sits inactive on the redo stack, and once dropped from there it
			// can never return.
			if(block.type == UNDOTYPE.NEW)
			{
				if(block.obj)
					UnityEngine.Object.Destroy(block.obj);
			}
		}
		redoStack.Clear();
	}
	
	public static void Undo()
	{
		Vector3Object vector = null;
		QuaternionObject quaternion = null;
		
		if (undoStack.length > 0) {
			BLEEDUndoBlock block = undoStack.pop() as BLEEDUndoBlock;
			redoStack.push(block);
			
			// Only active objects are selected here; a deleted object is selected in its own case
			// below, after it is reactivated.
			if(block.obj.active == true) 
				BLEEDUI.SelectObject(block.obj);
			
		
			
			switch ( block.type ) {
				case UNDOTYPE.POSITION:
					vector = block.oldData as Vector3Object;
					block.obj.transform.position = vector.AsVector3();
					break;
					
				case UNDOTYPE.SCALE:
					vector = block.oldData as Vector3Object;
					block.obj.transform.localScale = vector.AsVector3();
					break;
					
				case UNDOTYPE.ROTATION:
					quaternion = block.oldData as QuaternionObject;
					block.obj.transform.rotation = quaternion.AsQuaternion();
					break;
				
				case UNDOTYPE.FLIP:
					// create flip
					block.obj.transform.rotation = block.obj.transform.rotation * Quaternion.Euler(0,180,0);
					block.obj.transform.localScale = new Vector3(block.obj.transform.localScale.x,block.obj.transform.localScale.y,-block.obj.transform.localScale.z);
					break;
				
				case UNDOTYPE.PARAM:
					BLEEDParam paramHolder = block.oldData as BLEEDParam;
					// Both value and string are restored, because an edit can switch a parameter
					// between the two forms.
					BLEEDParameters.SetValueByName(block.obj,paramHolder.name,paramHolder.value);
					BLEEDParameters.SetStringValueByName(block.obj,paramHolder.name,paramHolder.stringValue);
					break;

				case UNDOTYPE.DELETE:
					// undelete
					block.obj.SetActiveRecursively(true);
					BLEEDLevelSaveLoad._PlacedObjects.push(block.obj);
					BLEEDUI.SelectObject(block.obj);
					break;
				
				case UNDOTYPE.NEW:
					// make object inactive
					int i = 0;
					// Indices are counted over a builtin copy in the same order as _PlacedObjects,
					// so i is the entry to remove.
					foreach (GameObject go in BLEEDLevelSaveLoad._PlacedObjects.ToBuiltin(typeof(GameObject)) as GameObject[] )
					{
						if(go == block.obj)
						{
							BLEEDUI.DeselectSelectedObject();
							BLEEDLevelSaveLoad._PlacedObjects.RemoveAt(i);
							block.obj.SetActiveRecursively(false);
							break;
						}
						i++;
					}
					break;
					
				default:
					break;
			}
 		}
	}

	
	public static void Redo()
	{
		Vector3Object vector = null;
		QuaternionObject quaternion = null;
		
		
		
		if (redoStack.length > 0) {
			BLEEDUndoBlock block = redoStack.pop() as BLEEDUndoBlock;
			undoStack.push(block);
			if(block.obj.active == true) BLEEDUI.SelectObject(block.obj);
			switch ( block.type ) {
				case UNDOTYPE.POSITION:
					vector = block.newData as Vector3Object;
					block.obj.transform.position = vector.AsVector3();
					break;
					
				case UNDOTYPE.SCALE:
					vector = block.newData as Vector3Object;
					block.obj.transform.localScale = vector.AsVector3();
					break;
					
				case UNDOTYPE.ROTATION:
					quaternion = block.newData as QuaternionObject;
					block.obj.transform.rotation = quaternion.AsQuaternion();
					break;
					
				case UNDOTYPE.FLIP:
					// create flip
					block.obj.transform.rotation = block.obj.transform.rotation * Quaternion.Euler(0,180,0);
					block.obj.transform.localScale = new Vector3(block.obj.transform.localScale.x,block.obj.transform.localScale.y,-block.obj.transform.localScale.z);
					break;
					
				case UNDOTYPE.PARAM:
					BLEEDParam paramHolder = block.newData as BLEEDParam;
					BLEEDParameters.SetValueByName(block.obj,paramHolder.name,paramHolder.value);
					BLEEDParameters.SetStringValueByName(block.obj,paramHolder.name,paramHolder.stringValue);
					break;
   
				case UNDOTYPE.DELETE:
					// redelete
					int i = 0;
					foreach (GameObject go in BLEEDLevelSaveLoad._PlacedObjects.ToBuiltin(typeof(GameObject)) as GameObject[] )
					{
						if(go == block.obj)
						{
							BLEEDUI.DeselectSelectedObject();
							BLEEDLevelSaveLoad._PlacedObjects.RemoveAt(i);
							block.obj.SetActiveRecursively(false);
							return;
						}
						i++;
					}
					break;
				
				case UNDOTYPE.NEW:
					// make object active
					block.obj.SetActiveRecursively(true);
					BLEEDLevelSaveLoad._PlacedObjects.push(block.obj);
					BLEEDUI.SelectObject(block.obj);
					break;
				
				default:
					break;
			}
 		}
	}
	
	public static bool IsUndo()
	{
		return undoStack.length > 0 ;
	}

	public static bool IsRedo() {
		return redoStack.length > 0 ;
	}
	
}
