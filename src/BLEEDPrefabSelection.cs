/*
 * Keeps one preview instance of a prefab from the game prefabs resource path, which the user steps
 * through with Prev and Next while the UI is in edit state. OnGUI creates the instance whenever
 * the shared static selectionObject is null, then gives it colliders and BLEEDDragNDrop scripts.
 * Stepping, leaving edit state or Hide destroys the instance and nulls the field, so the next pass
 * builds the prefab at the new index. Start must fill the lists before OnGUI can create anything.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]	// serializable class means you can see the content of variables in Inspector view
public class BLEEDPrefabSelection : MonoBehaviour {

	static public string selectedPrefabname = "Box";

	private GameObject _SelectedPrefabObject = null;
	private ArrayList _PrefabsNamesArray = new ArrayList();
	private ArrayList _PrefabsArray = new ArrayList();
	static public GameObject selectionObject = null;
	private int _selectionIdx = 0;

	public virtual void  Start (){
		// Load game objects from the game prefabs path
	
		Object[] prefabs = Resources.LoadAll(BLEEDLevelSaveLoad._GamePrefabsPath, typeof(GameObject));
		foreach(GameObject prefab in prefabs)
		{
			_PrefabsNamesArray.Add(prefab.name);
			_PrefabsArray.Add(prefab);
		}
	}
		
	public virtual void  Update (){
	}
	
	/// <summary>
	/// Walks tr and all its descendants depth first. Every object with a Collider gets a
	/// BLEEDDragNDrop whose hostObject is the root passed in. Returns true if any visited object
	/// had a collider or foundCollider came in true. Example: a root without a collider and one
	/// child with a collider returns true, and only the child gets the script.
	/// </summary>
	public static bool SetScriptOnColliders(Transform tr, bool foundCollider, GameObject hostObject)
	{
		if(tr.gameObject.GetComponent(typeof(Collider)))
		{
			tr.gameObject.AddComponent(typeof(BLEEDDragNDrop));
			BLEEDDragNDrop script = tr.gameObject.GetComponent(typeof(BLEEDDragNDrop)) as BLEEDDragNDrop;
			script.hostObject = hostObject;
			foundCollider = true;
		}
		foreach (Transform child in tr.gameObject.transform) {foundCollider = SetScriptOnColliders(child,foundCollider,hostObject);}
		return foundCollider;
	}
	
	// Adding collider on renderer's gameObject
	public static void AddCollidersOnRenderers(GameObject obj) 
	{
		if(obj.GetComponent(typeof(Renderer)))
			obj.AddComponent(typeof(BoxCollider));
		foreach (Transform child in obj.transform) 
		{
			AddCollidersOnRenderers(child.gameObject);
		}
	}
	
	public virtual void  OnGUI (){
		if(BLEEDLevelSaveLoad.UIState == UISTATE.EDIT)	// Only Enable in Edit mode
		{
			// Create prefab instance
			if(selectionObject==null && _selectionIdx<_PrefabsArray.Count)
			{
				GameObject prefab = _PrefabsArray[_selectionIdx] as GameObject;
				// With an empty list the index check above skips this block, so nothing is
				// spawned.
				selectionObject = Instantiate(prefab,new Vector3(0,0,-10),Quaternion.identity) as GameObject;
				if(selectionObject)
				{
					BLEEDLevelSaveLoad.DeleteRuntimeComponents(selectionObject);
					
					// A scale x below 0.0001 counts as unusable, and the whole scale is reset to
					// one.
					if(selectionObject.transform.localScale.x < 0.0001f)
						selectionObject.transform.localScale = new Vector3(1,1,1);
						
					// Instantiate appends "(Clone)" to the name, so the prefab's name is restored.
					selectionObject.name = prefab.name;
					
					bool foundCollider = false;
					// Colliders go on renderers only when the prefab has none at all, so prefabs
					// with their own colliders keep them.
					if(selectionObject.GetComponentsInChildren(typeof(Collider)).Length ==0)
						AddCollidersOnRenderers(selectionObject);
					foundCollider = SetScriptOnColliders(selectionObject.transform,foundCollider,selectionObject);
					if(!foundCollider && !selectionObject.GetComponent(typeof(Collider)))
						selectionObject.AddComponent(typeof(BoxCollider));
					
					
					// add 'BLEEDDragNDrop' script on selectionObject
					BLEEDDragNDrop script = selectionObject.GetComponent(typeof(BLEEDDragNDrop)) as BLEEDDragNDrop;
					if (!script)
					{
						selectionObject.AddComponent(typeof(BLEEDDragNDrop));
						script = selectionObject.GetComponent(typeof(BLEEDDragNDrop)) as BLEEDDragNDrop;
						script.hostObject = selectionObject;
					}
				}
					
			}
			
			// Display Prev Button
			if(_selectionIdx > 0 && GUI.Button(new Rect (5, Screen.height-50, 70, 20), "<< Prev"))
			{
				if(_selectionIdx>0)		// Select prev prefab game object
				{
					_selectionIdx--;
					// Destroy only takes effect at the end of the frame, so the object is renamed
					// and the field cleared at once; the next OnGUI pass then instantiates the
					// prefab at the new index.
					selectionObject.name = "deleted";
					Destroy(selectionObject);
					selectionObject = null;
				}
			}
			// Display Next Button
			if(_selectionIdx < (_PrefabsArray.Count-1) && GUI.Button(new Rect (80, Screen.height-50, 70, 20), "Next >>"))
			{
				if(_selectionIdx<_PrefabsArray.Count-1)		// Select next prefab game object
				{
					_selectionIdx++;
					selectionObject.name = "deleted";
					Destroy(selectionObject);
					selectionObject = null;
				}
			}
		}
		else	// pressed play
		{
			if(selectionObject)
			{
				BLEEDUI.DeselectSelectedObject();
				selectionObject.name = "deleted";
				Destroy(selectionObject);
				selectionObject = null;
			}
		}
	}

	public static void Hide()
	{
		if(selectionObject)
		{
			BLEEDUI.DeselectSelectedObject();
			selectionObject.name = "deleted";
			Destroy(selectionObject);
			selectionObject = null;
		}
	}
}
