using UnityEngine;

//This is a class is used with the SpriteSheetManager and Selector classes, used for the AtlasMap drag and drop component.
//To make a sprite map out of any game object just add this to the their gameobject with the sprite sheet in mind.
[System.Serializable]
public class SpriteSheetMap : MonoBehaviour
{
	//Name of the original sprite before it was remapped
	public string originalSpriteName;
	
	//Name of the texture (sheet) this sprite came from
	private string	originalTextureName;
	
	//If enabled, the sprites size will not be recalculated based on the SpriteSheetEntry size
	public bool lockScale;
	
	public SpriteSheetMap() { originalSpriteName = "original"; }
	
	//Let the manager run
	public void Start()
	{
		//Get a handle for the renderer and/or meshfilter
		Renderer rend = gameObject.renderer;	

		// With no material, the texture name is never stored and no remap happens.
		if(!rend.material) 
			return;
		
		//Store this for reference
		originalTextureName = rend.material.mainTexture.name;	

		//move it over
		RemapSprite();	
	}
	
	//Remaps a sprite with the given info from the sprite sheet
	public void RemapSprite()
	{
		//Get a handle for the renderer & meshfilter
		Renderer rend = gameObject.renderer;	
		if(!rend) 
			return;
		
		bool isEditor = !Application.isPlaying;
		
		MeshFilter modelMesh = null;
		if(!isEditor)
		{
			//Check for a meshfilter
			modelMesh = gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
			if(!modelMesh) 
				return;
		
			//Check for only 4 uv's
			if(modelMesh.mesh.vertices.Length != 4) 
				return;
		}
		else
		{
			//I need to get this again because the app isnt running yet
			originalTextureName = rend.sharedMaterial.mainTexture.name;	
		}
		
		//grab the sprite name and format it 
		string spriteName = originalSpriteName.ToLower();
		int dotIndex = spriteName.LastIndexOf( '.' );
		
		//Add the .png if it isn't there
		if(dotIndex == -1) 
			spriteName += ".png";
		
		//Get the right sprite sheet from the sprite sheet manager
		SpriteSheet sheet = SpriteSheetManager.GetSpriteSheet(originalTextureName);
		if(sheet == null || sheet.sheetData.spriteEntries == null) 
			return;
		
		//Set the material, but only while the game is running.
		if(!isEditor)
		rend.material = sheet.sheetMaterial;
		
		foreach(SpriteSheetEntry entry in sheet.sheetData.spriteEntries)
		{
			//store a lowercase copy for easy matching
			string entryName = entry.name.ToLower();
			
			//A match for the sprite we want to remap
			if(entryName == spriteName)
			{
				//If the game is running
				if(!isEditor)
				{
					//Make a copy of the mesh so it doesnt affect all sprites using this model
					Mesh newMesh = Mesh.Instantiate( modelMesh.mesh ) as Mesh;
					newMesh.name = originalSpriteName + "_SpriteMesh";
					// Pixel y runs down from the top, while UV v runs up, so it is flipped. For
					// example, on a 256-high sheet an entry at y=0 with height 64 gives v from 1.0
					// to 0.75.
					Vector2 uv0 = new Vector2( entry.pos.x / sheet.sheetData.size.x, (sheet.sheetData.size.y - entry.pos.y) / sheet.sheetData.size.y );
					Vector2 uv1 = new Vector2( ( entry.pos.x + entry.size.x ) / sheet.sheetData.size.x, ( sheet.sheetData.size.y - ( entry.pos.y + entry.size.y ) )/ sheet.sheetData.size.y );
							
					// The UV order is set by the quad's vertex order.
					newMesh.uv = new Vector2[]
					{
						new Vector2( uv1.x, uv0.y ), 
						uv0,
						uv1,
						new Vector2( uv0.x, uv1.y )
					};
					newMesh.Optimize();
					modelMesh.mesh = newMesh;
				}
				else
				{
					//Get the texture offset & scale
					Vector2 TexOffset = new Vector2(entry.pos.x / sheet.sheetData.size.x,(entry.pos.y + entry.size.y) / sheet.sheetData.size.y);
					Vector2 TexScale = new Vector2(entry.size.x / sheet.sheetData.size.x,entry.size.y / sheet.sheetData.size.y);
					
					//Flip the uv's
					TexOffset.y = 1.0F - TexOffset.y;
							
					//Apply the uv's
					rend.sharedMaterial.mainTextureOffset = TexOffset;
					rend.sharedMaterial.mainTextureScale = TexScale;
				}
						
				// This is 1/128, so 128 pixels make one world unit. A 64x32 sprite becomes 0.5 x
				// 0.25.
				float unitsPixel = 0.0078125F;
						
				//whats the total scale - make sure to convert pixels into units
				if(lockScale == false)
				{
					Vector3 objScale = new Vector3(entry.size.x * unitsPixel, entry.size.y * unitsPixel, 1.0F );
					Transform objParent = gameObject.transform.parent;

					//If this is not a baked object, and if the scale of the parent object came in wrong
					if(objParent)
					{
						// Dividing by the parent's lossy scale keeps the world size in pixels
						// under scaled parents.
						objScale.x /= objParent.lossyScale.x;
						objScale.y /= objParent.lossyScale.y;
					}
						
					//Spread the scale back out again on the textuer
					gameObject.transform.localScale = objScale;
				}
			break;
			}
		}
	}
}
