/*
 * Draws a drag gesture as two touch markers joined by a stretched line quad, only for the first
 * shot after each reset. Start builds the quads with PrimitiveHelpers.CreateQuad, hangs each touch
 * quad under an empty parent, hides all three and calls ResetSimulation, which re-arms bStartShot
 * and restores the touch scale. OnTouchDown shows the quads, OnTouchDrag places and turns them
 * from the TouchInfo screen-space points, and OnTouchUp hides them and disarms until the next
 * ResetSimulation. Every touch handler does nothing while ScoreKeeper reports input disabled or
 * either material is missing.
 */
using UnityEngine;

public class VisualTouchDrag : MonoBehaviour 
{
	// Materials to the physical textures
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
		
		// Hide them right off the bat
		this.touchRenderer1.enabled = false;
		this.touchRenderer2.enabled = false;
		this.lineRenderer.enabled = false;
		// ResetSimulation touches touchObject1 and touchObject2, so Start must have run before
		// anyone else calls it.
		ResetSimulation(0);
		
	}
	
	public virtual void OnDestroy()
	{
		GameObject.Destroy(touchParent1);
		GameObject.Destroy(touchParent2);
		GameObject.Destroy(lineObject);
		GameObject.Destroy(touchObject1);
		GameObject.Destroy(touchObject2);
		GameObject.Destroy(lineObject);
	}
	
	public virtual void ResetSimulation( int spawnIndex )
	{
        // Allow to start first shot next shot
		bStartShot=true;
		
		// Should do this elsewhere, but fix visual resize bug
		touchObject1.transform.localScale = new Vector3( touchScale.x, touchScale.y, 1);
		touchObject2.transform.localScale = new Vector3( touchScale.x, touchScale.y, 1);

	}
	
	public virtual void OnTouchDrag( TouchInfo touchInfo )
	{
		if(!ScoreKeeper.IsInputEnabled()){return;}
		
		if( !this.touchMaterial || !this.lineMaterial )
		{ return; }
		
		if( !bStartShot )
		{ return; }
		
		float magnitude = ( touchInfo.v2MouseStart - touchInfo.v2MouseEnd ).magnitude;
		
		// Drags shorter than one unit between v2MouseStart and v2MouseEnd leave the quads where
		// the last long enough drag put them.
		if( magnitude < 1.0f )
		{ return; }
		
		// Shifts each marker down by a quarter of touchScale.y; with a scale of 2 the marker sits
		// 0.5 below the touch point.
		Vector3 touchPosOffset = new Vector3(0, -0.25f*touchScale.y, 0);
		
		touchParent1.transform.position = touchInfo.v3SSMouseStart + (Vector2)touchPosOffset;
		touchParent2.transform.position = touchInfo.v3SSMouseEnd   + (Vector2)touchPosOffset;
		
		Vector3 dir = touchInfo.v3SSMouseStart - touchInfo.v3SSMouseEnd;
		
		magnitude = dir.magnitude;
		
		// The line's Y scale is the screen-space drag length, so its length follows the drag; its
		// width comes from lineScale.x.
		this.lineObject.transform.localScale = new Vector3( lineScale.x, magnitude, 1);
		
		
		Vector3 normdir = dir.normalized;
		
		// Acos gives the unsigned angle from up, 0 to 180 degrees, negated for a clockwise turn; a
		// leftward dir goes through 360 - angle. Rightward gives -90; leftward gives 360 - (-90) =
		// 450, the same as 90. Either way the quad's up axis ends along dir.
		float current_rot = -Mathf.Acos( Vector3.Dot(normdir, Vector3.up ) );
		
		float current_rot_direction = Vector3.Dot(normdir, Vector3.right);
		float angle = Mathf.Rad2Deg * current_rot;
		
		if(current_rot_direction < 0) 
			angle = 360 - angle;
		
		Quaternion resultRotation = Quaternion.Euler(new Vector3(0,0,angle));
		
		this.lineObject.transform.localRotation = resultRotation;
		// Anchored at the drag end; since dir is start minus end, the line's up axis points back
		// toward the start.
		this.lineObject.transform.position = touchInfo.v3SSMouseEnd;
	}

	public virtual void OnTouchDown( TouchInfo touchInfo )
	{
		if(!ScoreKeeper.IsInputEnabled()){return;}
		
		// Only turns the quads on; they stay where the last OnTouchDrag put them until the next
		// drag moves them.
		if( bStartShot && this.touchMaterial && this.lineMaterial )
		{
			this.touchRenderer1.enabled = true;
			this.touchRenderer2.enabled = true;
			this.lineRenderer.enabled = true;
		}
	}
	
	public virtual void OnTouchUp( TouchInfo touchInfo )
	{
		if(!ScoreKeeper.IsInputEnabled()){return;}
		
		if( !touchMaterial || !lineMaterial )
		{ return; }
		
		if( bStartShot )
		{
			this.touchRenderer1.enabled = false;
			this.touchRenderer2.enabled = false;
			this.lineRenderer.enabled = false;
			// Later touches in the same shot are ignored until ResetSimulation sets this back to
			// true.
			bStartShot = false;
        }
	}
	
    public virtual void Main ()
    {
    }
	
}
