/*
 * Draws the current shot's aim as a head and shaft quad pair that follows a stored trajectory
 * vector each frame. It also draws a second shaft laid along the same direction and keeps a
 * snapshot of the previous shot's arrow. ArrowData owns one head and shaft pair and switches its
 * renderers; VisualTrajectoryArrow holds three of them. OnTrajectoryUpdate stores the vector,
 * Update reshapes the arrows from it, OnTrajectoryEnd copies the shot arrow into prevArrow and
 * hides all three, and ResetSimulation shows prevArrow once a snapshot exists. With
 * destroyOnDisable set, disabling destroys the quads and enabling builds them again through Awake.
 */
using UnityEngine;


[System.Serializable]
public class ArrowData
{
	[HideInInspector]
	public GameObject headObject;
	[HideInInspector]
	public GameObject shaftObject;
	
	[HideInInspector]
	public MeshRenderer headRenderer;
	[HideInInspector]
	public MeshRenderer shaftRenderer;
	
	public Material headMaterial;
	public Material shaftMaterial;
	
	/// <summary>
	/// Must run before Draw or any transform access, since the quads and renderers are created
	/// here; both quads start hidden.
	/// </summary>
	public virtual void Init()
	{
		headObject = PrimitiveHelpers.CreateQuad(headMaterial, new Vector3(0,-0.5f,0) );
		shaftObject = PrimitiveHelpers.CreateQuad(shaftMaterial, new Vector3(0,-0.5f,0) );
		
		headRenderer = headObject.GetComponent( typeof(MeshRenderer) ) as MeshRenderer;
		shaftRenderer = shaftObject.GetComponent( typeof(MeshRenderer) ) as MeshRenderer;
		
		Draw(false,false);
	}
	
	public virtual void Draw( bool drawHead, bool drawShaft )
	{
		this.headRenderer.enabled = drawHead;
		this.shaftRenderer.enabled = drawShaft;
	}
	
	/// <summary>
	/// ArrowData is a plain serializable class, so Unity never calls this itself;
	/// VisualTrajectoryArrow.OnDestroy does.
	/// </summary>
	public virtual void OnDestroy()
	{
		GameObject.Destroy(headObject);
		GameObject.Destroy(shaftObject);
	}
}

public class VisualTrajectoryArrow : MonoBehaviour 
{

	// Materials to the physical textures
	public ArrowData shotArrow;
	public ArrowData prevArrow;
	public ArrowData maxArrow;
	
	public Vector2 arrowScale = new Vector2();
	
	public float growOrigin;
	public float growOffset;
	
	public bool destroyOnDisable;
	
	// The arrows OnDestroy last destroyed, kept so that OnEnable can make them again.
	private ArrowData[] destroyedArrows;
	
	/// <summary>
	/// Unity serialization applies scene or prefab values after construction, so these assignments
	/// only serve as defaults.
	/// </summary>
	public VisualTrajectoryArrow()
	{
		arrowScale = new Vector2(1.0f, 1.0f);
		destroyOnDisable = true;
	}
	
	public virtual void Awake()
	{
		shotArrow.Init();
		prevArrow.Init();
		maxArrow.Init();
		
		ResetSimulation(0);
		// This runs after ResetSimulation, and OnEnable can run Awake again, so the check is
		// repeated each time the quads are rebuilt.
		if(ScoreKeeper.gameMode == GameModeEnum.Multiplayer || ScoreKeeper.gameMode == GameModeEnum.OnlineMultiplayer)
			destroyOnDisable = false;
	}
	
	/// <summary>
	/// Arrows destroyed on disable are made again, hidden, by Awake when the component is enabled again. The
	/// previous shot's arrow went with them, so it shows again only after the next shot.
	/// </summary>
	public virtual void OnEnable()
	{
		if(shotArrow == null && destroyedArrows != null)
		{
			shotArrow = destroyedArrows[0];
			prevArrow = destroyedArrows[1];
			maxArrow = destroyedArrows[2];
			// Cleared before Awake so that ResetSimulation inside it leaves the newly created
			// prevArrow quads hidden at their default transforms.
			bPrevLaunch = false;
			Awake();
		}
	}
	
	public virtual void OnDisable()
	{
		if(destroyOnDisable)
			this.OnDestroy();
	}
	
	/// <summary>
	/// Clears the references after destroying, so a second call through OnDisable then OnDestroy
	/// skips the quad destruction; OnEnable takes them back from destroyedArrows.
	/// </summary>
	public virtual void OnDestroy()
	{
		if(shotArrow != null)
		{
			shotArrow.OnDestroy();
			maxArrow.OnDestroy();
			prevArrow.OnDestroy();
			// The order is shot, prev, max, matching the indices 0, 1 and 2 that OnEnable reads
			// back.
			destroyedArrows = new ArrowData[] { shotArrow, prevArrow, maxArrow };
		}
		shotArrow = null;
		maxArrow = null;
		prevArrow = null;
	}
	
	public virtual void TakePrevArrowSnapshot()
	{
		
		prevArrow.headObject.transform.localScale    = shotArrow.headObject.transform.localScale;
		prevArrow.headObject.transform.localRotation = shotArrow.headObject.transform.localRotation;
		// Scale and rotation are copied exactly, and position is offset by +5 on Z so the old and
		// current arrows never share the same depth.
		prevArrow.headObject.transform.localPosition = shotArrow.headObject.transform.localPosition + 
														new Vector3(0,0,5);
																
		prevArrow.shaftObject.transform.localScale    = shotArrow.shaftObject.transform.localScale;
		prevArrow.shaftObject.transform.localRotation = shotArrow.shaftObject.transform.localRotation;
		prevArrow.shaftObject.transform.localPosition = shotArrow.shaftObject.transform.localPosition + 
														new Vector3(0,0,5);
		
		
		// Marks that prevArrow now holds a real shape, which lets ResetSimulation show it.
		bPrevLaunch = true;
	}
	
	public virtual void ResetSimulation( int spawnIndex )
	{
        // Show last shot (not start only - that would be redonkulous!
        if( bPrevLaunch )
        {
            prevArrow.Draw(true, true);
        }

		// Do not allow current shot to be drawn
		shotArrow.Draw(false, false);

		// don't show max until we've taken this shot
		maxArrow.Draw(false, false);
	}
	
	/// <summary>
	/// The max shaft gets a fixed scale here; UpdateArrow only turns and moves it, while the shot
	/// shaft's length follows the trajectory.
	/// </summary>
	public virtual void OnTrajectoryStart()
	{
		shotArrow.Draw(true,true);
		maxArrow.Draw(false,true);
		
		maxArrow.shaftObject.transform.localScale = new Vector3( arrowScale.x, arrowScale.y, .01f );
	}
	
	public virtual void OnTrajectoryEnd()
	{
		// Snapshot first, then hide, so prevArrow keeps the arrow's last shape but stays hidden
		// until the next ResetSimulation.
		TakePrevArrowSnapshot();
		
		shotArrow.Draw(false,false);
		maxArrow.Draw(false,false);
		prevArrow.Draw(false,false);
		
	}
	
	/// <summary>
	/// Starts at zero, so UpdateArrow before any OnTrajectoryUpdate draws a zero-length shaft.
	/// </summary>
	private Vector2 v2LastTrajectory = new Vector2();
	
	public virtual void OnTrajectoryUpdate( Vector2 v2Traj )
	{
		// store for arrow update
		v2LastTrajectory = v2Traj;
	}
	
	public virtual void UpdateArrow()
	{
		
		// Trajectory (0,4) with arrowScale (1,1), growOrigin 0.5 and growOffset 1 gives magnitude
		// 4 and normdir (0,1). The head lands at position + (0,3,-10) + (0,1,0), the shaft at
		// position + (0,2,-10) + (0,1,0), and the max shaft 10 further on Z.
		float magnitude = v2LastTrajectory.magnitude;
		
		// The head scales uniformly by arrowScale.x, while the shaft's length is magnitude times
		// arrowScale.y.
		shotArrow.headObject.transform.localScale = new Vector3( arrowScale.x, arrowScale.x, 0.01f );
		shotArrow.shaftObject.transform.localScale = new Vector3( arrowScale.x, magnitude * arrowScale.y, 0.01f);
		
		Vector2 normdir = v2LastTrajectory.normalized;
		
		// A zero trajectory normalizes to (0,0), so acos(0) makes the angle -90 and the arrow
		// faces right. Otherwise it's the same up-to-direction rotation as in VisualTouchDrag.
		float current_rot = -Mathf.Acos( Vector2.Dot(normdir, Vector2.up ) );
		
		float current_rot_direction = Vector2.Dot(normdir, Vector2.right);
		float angle = Mathf.Rad2Deg * current_rot;

		if(current_rot_direction < 0) 
			angle = 360 - angle;
	
		Quaternion resultRotation = Quaternion.Euler(new Vector3(0,0,angle));
		
		shotArrow.headObject.transform.localRotation = resultRotation;
		shotArrow.shaftObject.transform.localRotation = resultRotation;
        maxArrow.shaftObject.transform.localRotation = resultRotation;
		
		float fGrowAdjust = magnitude*arrowScale.y*growOrigin;
		
		Vector3 adjust = new Vector3( normdir.x*magnitude*arrowScale.y*0.75f, normdir.y*magnitude*arrowScale.y*0.75f, -10.0f );
		Vector3 adjustShaft = new Vector3( normdir.x*fGrowAdjust, normdir.y*fGrowAdjust, -10.0f );
		
		// The x part uses arrowScale.x and the y part arrowScale.y, so unequal scales push the
		// arrow off its exact direction.
		Vector3 offsetAdjust = new Vector3(	normdir.x *(growOffset*arrowScale.x),
												normdir.y *(growOffset*arrowScale.y), 0.0f );
		
		shotArrow.headObject.transform.localPosition = this.gameObject.transform.position+adjust+offsetAdjust;
		shotArrow.shaftObject.transform.localPosition = this.gameObject.transform.position+adjustShaft+offsetAdjust;
		
		maxArrow.shaftObject.transform.localPosition = this.gameObject.transform.position + adjustShaft + offsetAdjust + new Vector3(0,0,10);
    }
	
	public virtual void Update()
    {
		this.UpdateArrow();
    }
	
	
	
	public virtual Transform GetArrowShaftTransform()
	{
		// Returns null after OnDestroy has cleared the arrows, for example while disabled with
		// destroyOnDisable set.
		if(this.shotArrow == null)return null;
		return shotArrow.shaftObject.transform;
	}
	
	public virtual Transform GetPrevArrowShaftTransform()
	{
		if(this.prevArrow == null)return null;		
		return prevArrow.shaftObject.transform;
	}
	
	public virtual Transform GetArrowHeadTransform()
	{
		if(this.shotArrow == null)return null;
		return shotArrow.headObject.transform;
	}
	
	public virtual Transform GetPrevArrowHeadTransform()
	{
		if(this.prevArrow == null)return null;
		return prevArrow.headObject.transform;
	}
	
	/// <summary>
	/// Set by TakePrevArrowSnapshot or SetPrevLaunch and cleared by OnEnable after a rebuild;
	/// ResetSimulation reads it to decide whether prevArrow is shown.
	/// </summary>
	private bool bPrevLaunch = false;
	public virtual void SetPrevLaunch( bool bValue )
	{
		bPrevLaunch = bValue;
	}
	
    public virtual void Main ()
    {
    }
}
