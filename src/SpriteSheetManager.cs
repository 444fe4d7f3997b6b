using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class SpriteSheetEntry
{
	public string	name;
	public Vector2	pos;
	public Vector2	offset;
	public Vector2	size;
}

[Serializable]
public class SpriteSheetData
{
	public string				name;
	public Vector2				size;
	public SpriteSheetEntry[]	spriteEntries;
}

[Serializable]
public class SpriteSheet
{
	public SpriteSheetData	sheetData;
	public Material			sheetMaterial;
	public Texture			sheetTexture;
}

//The manager class that handles all the sprite sheets 
[Serializable]
public class SpriteSheetManager : MonoBehaviour
{
	//Holds a list of all the sprite sheets
	public static Array listSheets = new Array();
	
	public void Start(){}
	
	//Dump the sheet cache
	public static void ClearSpriteSheetCache()
	{
		listSheets.Clear();
	}
	
	//Scans all the sprite sheets and returns the interesting ones
	public static SpriteSheet GetSpriteSheet( String sheetName )
	{
		//lowercase the name to match the entries in the xml
		String sheetNameAsLower = sheetName.ToLower();
		SpriteSheet sheet = null;
		
		//First check to see if a sheet by that name is already loaded
		SpriteSheet[] sheetArray = listSheets.ToBuiltin( typeof( SpriteSheet ) ) as SpriteSheet[];
		foreach( SpriteSheet s in sheetArray )
		{
			//if the name already exists in the sheet list, return that
			if( s.sheetData.name == sheetNameAsLower )
			{
				sheet = s;
				return sheet;
			}
		}
		
		//Create the cache and load the file
		String path = BLEEDIO.GetReadOnlyPath( "SpriteSheets/" );
		
		//Make an empty object to hold the information
		SpriteSheetData newData = new SpriteSheetData();
		
		//Try to read the file - you need to instantiate the object in this scope or it wont work. :-|
		newData = BLEEDXML.ReadObjectFromXML( newData, path, sheetName ) as SpriteSheetData;
		newData.name = sheetName.ToLower();
		
		//Get the Shader
		Shader shaderDif = Shader.Find("Transparent/Diffuse");
		
		//Make the sheeet
		sheet = new SpriteSheet();
		sheet.sheetData = newData;
		sheet.sheetMaterial = new Material(shaderDif);
		sheet.sheetTexture = Resources.Load("SpriteSheets/" + sheetName,typeof(Texture)) as Texture;
		sheet.sheetMaterial.mainTexture = sheet.sheetTexture;
		sheet.sheetMaterial.name = sheetName + "_SpriteSheetMaterial";
		
		//Store that sheet away for later
		listSheets.Push( sheet );
		
		//Return the newly minted sheet
		return sheet;
	}
}
