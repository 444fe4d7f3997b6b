/*
 * Shows a store list with immediate-mode GUI. Start fills an array with fixed sample items, and
 * each OnGUI draws them as rows in a scroll view, each with a buy button or an installed label.
 * Pressing a buy button makes that item the current selection, which opens a confirmation panel
 * below the list. CANCEL replaces the selection with an empty item, and an empty name is what
 * marks that nothing is selected.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Linq;

[System.Serializable]
public class asObjectToBuyDescription
{
	public string _name;
	public string _description;
	public string _price;
	public bool _purchased;
	
	public string _appStoreIdSD;
	public string _appStoreIdHD;
	
	/// <summary>
	/// Arguments map in order to name, description, price, purchased and the two ids.
	/// </summary>
	public asObjectToBuyDescription(string na, string de, string pr, bool pu, string idSD, string idHD){
		_name = na;
		_description = de;
		_price = pr;
		_purchased = pu;
		_appStoreIdSD = idSD;
		_appStoreIdHD = idHD;
	}
}

[System.Serializable]
public class StoreKitGUIManager : MonoBehaviour
{
	/// <summary>
	/// Holds asObjectToBuyDescription entries; OnGUI casts each one back to that type.
	/// </summary>
	public UnityScript.Lang.Array appStoreObjectsArray;
	/// <summary>
	/// An item with an empty name stands for no selection; Start and CANCEL both set one.
	/// </summary>
	public asObjectToBuyDescription currentlySelectedAppstoreObj;
	private Vector2 scrollViewVector;
	
	public StoreKitGUIManager (){
		scrollViewVector = Vector2.zero;
	}
	
	public virtual void Start (){
		// The selection must exist before the first OnGUI, which reads its name.
		currentlySelectedAppstoreObj = new asObjectToBuyDescription(string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty);
		appStoreObjectsArray = new UnityScript.Lang.Array();
		asObjectToBuyDescription storeObj = null;
		// The price is plain text that is shown as is and never parsed.
		storeObj = new asObjectToBuyDescription("Manchester United badge", "quality badge from the best team", "0.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Super light ball", "Throw further with this", "1.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Las Vegas level", "Shoot hoops on the Vegas strip", "2.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Tim Duncan", "Use Tim Duncan from the San Antonio Spurs", "0.99", true, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		// put a few extra ones in for scroll bar
		storeObj = new asObjectToBuyDescription("Manchester United badge", "quality badge from the best team", "0.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Super light ball", "Throw further with this", "1.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Las Vegas level", "Shoot hoops on the Vegas strip", "2.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Tim Duncan", "Use Tim Duncan from the San Antonio Spurs", "0.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Manchester United badge", "quality badge from the best team", "0.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Super light ball", "Throw further with this", "1.99", true, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Las Vegas level", "Shoot hoops on the Vegas strip", "2.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Tim Duncan", "Use Tim Duncan from the San Antonio Spurs", "0.99", true, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Manchester United badge", "quality badge from the best team", "0.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Super light ball", "Throw further with this", "1.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Las Vegas level", "Shoot hoops on the Vegas strip", "2.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Tim Duncan", "Use Tim Duncan from the San Antonio Spurs", "0.99", false, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
		storeObj = new asObjectToBuyDescription("Manchester United badge", "quality badge from the best team", "0.99", true, string.Empty, string.Empty); appStoreObjectsArray.Push(storeObj);
	}
	
	public virtual void OnGUI (){
		bool yes = true;
		
		int row_height = 25;
		
		GUI.Label(new Rect(10,10,100,20), "App Store");
		
		// work out height of entire scroll content window
		float cont_height = appStoreObjectsArray.length * row_height;
		// At 25 pixels per row, the 17 sample items give 425 pixels of content, which is more than
		// the 330-pixel viewport, so a scrollbar shows.
		int total_width = 480;
		int total_height = 380;
		int base_height = 50;
		int base_x = 10;
		
		// The outer panel sits at (10,50) and is 480 by 380. The title and the QUIT button take
		// the top and bottom 25 pixels, outside the scroll view.
		GUI.Box(new Rect(base_x, base_height, total_width, total_height), string.Empty);
		GUIStyle titleStyle = new GUIStyle();
		titleStyle.alignment = TextAnchor.UpperCenter;
		titleStyle.fontStyle = FontStyle.Bold;
		titleStyle.normal.textColor = Color.white;
		GUI.Label(new Rect(base_x, base_height, total_width, 25), "Hoopshot AppStore Extras", titleStyle);
		
		if(GUI.Button(new Rect(base_x + total_width / 2 - 60, base_height + total_height - 20, 120, 20), "QUIT")){
		}
		
		// Scroll bar for list of pickup items showing available and non-purchased etc
		
		// put in scroll view
		scrollViewVector = GUI.BeginScrollView(new Rect(base_x, base_height + row_height, total_width, total_height - row_height - row_height), scrollViewVector, new Rect(0, 0, total_width - 20, cont_height));
		
		// for each item, create labels
		
		float curr_height = 0;
		int i = 0;
		// Rows use scroll-view coordinates starting at 0, so they move with the scroll position.
		// Columns sit at x 10, 160, 310 and 360.
		foreach(object obj in appStoreObjectsArray){
			asObjectToBuyDescription storObj = obj as asObjectToBuyDescription;
			// Label of the product to buy for the AppStore
			GUI.Label(new Rect(10, curr_height, 140f, 20), storObj._name);
			GUI.Label(new Rect(160, curr_height, 140f, 20), storObj._description);
			GUI.Label(new Rect(310, curr_height, 140f, 20), storObj._price);
			// Owned items get a label instead of a button, so they can't be selected.
			if(storObj._purchased == yes){
				GUI.Label(new Rect(360, curr_height, 140f, 20), "Installed");
			}else{
				// Button to buy the object from the AppStore
				if(GUI.Button(new Rect(360, curr_height, 100, 20), "BUY NOW")){
					// The selection holds a reference to the array item itself, not a copy.
					currentlySelectedAppstoreObj = storObj;
				}
			}
			curr_height += row_height;
			
			i += 1;
		}
		
		GUI.EndScrollView();
		
		
		// LOWER PANEL TO CONFIRM
		if(currentlySelectedAppstoreObj._name == string.Empty){
			// Nothing below is drawn while there is no selection.
			return;
		}
		total_width = 480;
		total_height = 200;
		// The confirmation panel sits at y 480, below the list panel, which ends at 430. Both
		// panels share the same x and width.
		base_height = 480;
		base_x = 10;
		
		GUI.Box(new Rect(base_x, base_height, total_width, total_height), string.Empty);
		
		GUI.Label(new Rect(base_x, base_height, total_width, 25), currentlySelectedAppstoreObj._name, titleStyle);
		GUI.Label(new Rect(base_x, base_height + 30, total_width, total_height), currentlySelectedAppstoreObj._description);
		
		if(GUI.Button(new Rect(base_x + total_width - 200, base_height + total_height - 20, 200, 20), "CONFIRM PURCHASE")){
			
		}
		
		if(GUI.Button(new Rect(base_x, base_height + total_height - 20, 100, 20), "CANCEL")){
			// A fresh empty item is used rather than null, since the check above reads _name every
			// frame.
			currentlySelectedAppstoreObj = new asObjectToBuyDescription(string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty);
		}
	}
	
	public virtual void Main (){}
}
