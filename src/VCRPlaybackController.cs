using UnityEngine;

/// <summary>
/// Replays recorded frames on this object by snapping to each received frame, then easing toward
/// the next one in FixedUpdate while simulating velocity, gravity and spin in between.
/// </summary>
public class VCRPlaybackController : MonoBehaviour 
{
		
    // last frame we received an update on	
    private RecordingFrame lastframe;
    // next frame we will be at
    private RecordingFrame nextframe;

    private Rigidbody rb;
    private MovingObject mo;
    private Transform xform;

    // percentage to lerp to next frame
    private float fLerpPct = 0.33f;

    // shoud we apply gravity to this object's position?
    private bool bApplyGravity = false;
    // vector to apply for each fixed update to apply gravity to this object!  
    // applying a force won't work, since we will always set the object's position
    // when we playback its movement!  need to do it ourselves for a smooth update
    private Vector2 v2Gravity;

    // how much we last added to our rotation last fixed update
    private Vector3 v3DeltaRot;

    // in-between frame time interping

    // time to next frame
    private float fTimeToNextFrame;

    // timer from last frame to next
    private float fCurFrameTime;

    // rotation of last frame
    private Quaternion qLast;

    // rotation of next frame
    private Quaternion qNext;

	public virtual void Start()
    {
        rb = gameObject.GetComponent( typeof(Rigidbody) ) as Rigidbody;
        mo = gameObject.GetComponent( typeof(MovingObject) ) as MovingObject;

        if( rb )
        {
            // Kinematic so the physics engine doesn't fight the positions written every fixed step
            // during playback.
            rb.isKinematic = true;
            rb.WakeUp();
        }
        else if( mo )
        {
            mo.enabled = false;
        }
		
        xform = gameObject.transform;

        // Gravity pre-scaled to one fixed step, so it is added straight to the velocity each
        // FixedUpdate; a change to fixedDeltaTime after Start is not picked up.
        v2Gravity = new Vector2( Physics.gravity.x * Time.fixedDeltaTime, Physics.gravity.y * Time.fixedDeltaTime );
    }
	
	public virtual void SetLerpPct( float fPct )
	{
		fLerpPct = fPct;
	}
	
    public virtual void FixedUpdate()
    {
        UpdateSimPosition( Time.fixedDeltaTime );
    }
	
	/// <summary>
	/// Takes copies of both frames because UpdateSimPosition changes lastframe's velocity in place.
	/// A null lookahead means hold at newframe with no gravity.
	/// </summary>
	public virtual void UpdateFrame( RecordingFrame newframe, RecordingFrame lookaheadframe )
    {
        lastframe = newframe.Clone();

        if( lookaheadframe != null )
        {
            nextframe = lookaheadframe.Clone();
        }
        else
        {
            nextframe = null;
        }

        // if there is no next frame or it is too close, don't apply gravity
        if( nextframe == null || 
            Mathf.Abs( nextframe.v2Position.y - lastframe.v2Position.y ) < 0.1f)
        {
            bApplyGravity = false;
        }
        else
        {
            bApplyGravity = true;
        }

        // Per-step spin in degrees, e.g. 2 rad/s at 0.02 s steps adds about 2.29 degrees each
        // FixedUpdate.
        v3DeltaRot = 	new Vector3(0, 
							0, 
							lastframe.zRotVelocity *  Mathf.Rad2Deg * Time.fixedDeltaTime);
        // set up rotation interpolation
		this.qLast = Quaternion.Euler(this.xform.localRotation.eulerAngles.x, 
										this.xform.localRotation.eulerAngles.y, 
										this.lastframe.zRotation);
        
        this.qNext = nextframe == null ? this.qLast : Quaternion.Euler( this.xform.localRotation.eulerAngles.x, this.xform.localRotation.eulerAngles.y, nextframe.zRotation );

        // Zero when there is no next frame; the position code below then stays at lastframe
        // instead of dividing by it.
        fTimeToNextFrame = nextframe == null ? 0 : nextframe.fTime - lastframe.fTime;
        fCurFrameTime = 0;

        xform.localPosition = new Vector3( lastframe.v2Position.x, lastframe.v2Position.y, 0 );
        xform.localRotation = qLast;
    }
	
	void UpdateSimPosition( float dt )
    {
		if (lastframe != null)
		{
			// interp from last frame to next
			fCurFrameTime += dt;
			// With a zero interval this divides by zero; the clamp keeps any resulting value
			// inside 0..1 for the Slerp.
			float fPct = Mathf.Min( 1f, Mathf.Max( 0, fCurFrameTime / fTimeToNextFrame ) );
		
			// apply vector to position, and interp a bit to where we should be
			Vector2 recordedPos = Vector2.zero;
         
			// calculate from our current position to next spot
			if( fTimeToNextFrame > 0f )
			{
				recordedPos = Vector2.Lerp( lastframe.v2Position, nextframe.v2Position, fPct );
			}
			else
			{
				recordedPos = lastframe.v2Position;
			}
		
			if( bApplyGravity )
			{
				lastframe.v2Velocity += v2Gravity;
			}
		
			// decay the velocity a bit
			lastframe.v2Velocity -= (( rb == null ) ? 1f : rb.drag) * dt * lastframe.v2Velocity;
      
			Vector3 velocityStep = new Vector3( lastframe.v2Velocity.x * Time.fixedDeltaTime,
			                          lastframe.v2Velocity.y * Time.fixedDeltaTime,
			                          0 );
		
			// Blends the velocity-extrapolated position toward the recorded path by fLerpPct each
			// step, so small gaps close over several steps instead of snapping.
			Vector3 lerp = Vector3.Lerp( xform.localPosition + velocityStep, recordedPos, fLerpPct );
		
			// For MovingObject playback, a jump over 1 unit between frames moves straight to the
			// next frame rather than sliding across.
			if(mo && fTimeToNextFrame > 0f && ( lastframe.v2Position - nextframe.v2Position ).magnitude > 1f )
			{
				lerp = nextframe.v2Position;
			}
			
			xform.localPosition = lerp;
		
			// rotation interp
			Quaternion qInterpRotation = Quaternion.Slerp( this.qLast, this.qNext, fPct);
		
			// apply current velocity rotation
			Vector3 qEuler = this.xform.localRotation.eulerAngles;
            qEuler += this.v3DeltaRot;
			Quaternion qVelRot = Quaternion.Euler( qEuler);
        	// finally, lerp towards the interp rotation
        	this.xform.localRotation = Quaternion.Slerp( qVelRot, qInterpRotation,fLerpPct);
		}
    }
	
    public virtual void Main ()
    {
    }
}
