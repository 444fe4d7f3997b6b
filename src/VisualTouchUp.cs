/*
 * Shows one marker that follows the touch point during the first touch after each reset; the first
 * marker quad and the line are built but kept hidden. Start builds the three quads as
 * VisualTouchDrag does and calls ResetSimulation, which re-arms bStartShot, restores the touch
 * scale and hides everything. OnTouchDown shows only the second marker at the touch end point,
 * OnTouchDrag keeps moving it, and OnTouchUp hides all quads and disarms until the next
 * ResetSimulation. Unlike VisualTouchDrag, it doesn't check whether input is enabled or whether
 * the materials are set.
 */
using UnityEngine;

public class VisualTouchUp : MonoBehaviour 
{
	public Material touchMaterial;
	public Material lineMaterial;
	
	// Sizing Scalers
	public Vector2 touchScale = new Vector2(1.0f, 1.0f);
	public Vector2 lineScale = new Vector2(1.0f, 1.0f);
	
	// Needed for dynamic thickness
	private GameObject touchParent1;
	private GameObject touchParent2;
	
	// Actual Meshes
	private GameObject touchObject1;
	private GameObject touchObject2;
	private GameObject lineObject;
	
	// Renderers for Toggling visibility
	private MeshRenderer touchRenderer1;
	private MeshRenderer touchRenderer2;
	private MeshRenderer lineRenderer;
	
	// Allow first shot only
	private bool bStartShot = true;
	
	public virtual void Start()
	{	
		// Need these to counter the width of the touch radius
		touchParent1 = new GameObject();
		touchParent2 = new GameObject();
		
		// Use renderer to turn on/off
		touchObject1 = PrimitiveHelpers.CreateQuad(touchMaterial, new Vector3(0,-0.5f,0) );
		touchObject2 = PrimitiveHelpers.CreateQuad(touchMaterial, new Vector3(0,-0.5f,0) );
		
		lineObject = PrimitiveHelpers.CreateQuad(lineMaterial, new Vector3(0,0,0) );
		
		touchObject1.transform.parent = touchParent1.transform;
		touchObject2.transform.parent = touchParent2.transform;
		
		// Cache the renderers
		this.touchRenderer1 = touchObject1.GetComponent( typeof(MeshRenderer) ) as MeshRenderer;
		this.touchRenderer2 = touchObject2.GetComponent( typeof(MeshRenderer) ) as MeshRenderer;
		this.lineRenderer = lineObject.GetComponent( typeof(MeshRenderer) ) as MeshRenderer;
		
		// Hiding happens in ResetSimulation rather than in Start, so each reset also clears any
		// quad left visible.
		ResetSimulation(0);
	}
	
	public virtual void ResetSimulation( int spawnIndex )
	{
        // Allow to start first shot next shot
		bStartShot=true;
		
		// Should do this elsewhere, but fix visual resize bug
		touchObject1.transform.localScale = new Vector3( touchScale.x, touchScale.y, 1);
		touchObject2.transform.localScale = new Vector3( touchScale.x, touchScale.y, 1);

		// Kill it all!
		this.touchRenderer1.enabled = false;
		this.touchRenderer2.enabled = false;
		this.lineRenderer.enabled = false;
		
	}
	
	/// <summary>
	/// Not gated by bStartShot, so after the first shot the hidden marker keeps following the touch
	/// without being shown.
	/// </summary>
	public virtual void OnTouchDrag( TouchInfo touchInfo )
	{
		// Same offset as in OnTouchDown: a quarter of touchScale.y below the touch end point.
		Vector3 touchPosOffset = new Vector3(0, -0.25f*touchScale.y, 0);
		
		touchParent2.transform.position = touchInfo.v3SSMouseEnd   + (Vector2)touchPosOffset;
	}
	
	
	
	public virtual void OnTouchDown( TouchInfo touchInfo )
	{
		if( bStartShot )
		{
			// Only the end-point marker is shown; the start marker and the line stay off.
			this.touchRenderer1.enabled = false;
			this.touchRenderer2.enabled = true;
			this.lineRenderer.enabled = false;
			
			Vector3 touchPosOffset = new Vector3(0, -0.25f*touchScale.y, 0);
		
			touchParent2.transform.position = touchInfo.v3SSMouseEnd   + (Vector2)touchPosOffset;
			
        }
	}
	
	public virtual void OnTouchUp( TouchInfo touchInfo )
	{
		if( bStartShot )
		{
			this.touchRenderer1.enabled = false;
			this.touchRenderer2.enabled = false;
			this.lineRenderer.enabled = false;
			bStartShot = false;
        }
	}
	
    public virtual void Main ()
    {
    }
	
}
