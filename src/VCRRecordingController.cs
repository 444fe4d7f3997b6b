/*
 * Samples this object's transform and velocity into RecordingFrame values and passes them to
 * VCRManager.OnRecordFrame under the index set by SetObjId. Start caches the Rigidbody,
 * MovingObject and Transform and takes a first snapshot only to set the comparison baseline; that
 * frame is not sent. Update sends a frame at most once per interval, and only when position, scale
 * or Z rotation has moved past its threshold since the last snapshot. Trigger and collision entry
 * and ForceRecordFrame send one at once. The static helpers build frames that name a target object
 * and animation, and always send them under index 0.
 */
using UnityEngine;

public class VCRRecordingController : MonoBehaviour 
{
    // index into manager recording buffer
    private int objIdx = 0;
    // cache this guy off
    private Rigidbody rb = null;
    private MovingObject mo = null;
    private Transform xform;

    // record an update 'x' seconds
    private float fInterval;
    private float fIntervalTimer;

    // last info
    private Vector3 lastPos = new Vector3();
    private float lastRotZ = 0;
    private Vector3 lastScale = new Vector3();

    /// <summary>
    /// Thresholds compare against the last stored frame, not the last check, so slow drift adds up:
    /// moving 0.06 per check records on the third check, 0.18 &gt; 0.15.
    /// </summary>
    private float threshPos = 0.15f;
    private float threshRotZ = 0.5f;
    private float threshScale = 0.2f;
		
	public virtual void SetObjId( int objId )
	{
		objIdx = objId;
	}
	
	public virtual int GetObjId()
	{
		return objIdx;
	}
	
	public virtual void SetMinIntervalThreshold( float interval )
	{
		fInterval = interval;
	}

    public virtual void Start()
    {
        rb = gameObject.GetComponent( typeof(Rigidbody) ) as Rigidbody;
        mo = gameObject.GetComponent( typeof(MovingObject) ) as MovingObject;
	
        xform = gameObject.transform;
        
        StoreCurrentFrame();
    }

    public virtual RecordingFrame StoreCurrentFrame()
    {
        // store off info
        lastPos = xform.localPosition;
        // eulerAngles.z lies in [0, 360), so a small turn across zero, 359.8 to 0.1, reads as a
        // change of 359.7 in Update and records a frame.
        lastRotZ = xform.localRotation.eulerAngles.z;
        lastScale = xform.localScale;

        RecordingFrame rf = new RecordingFrame();
        rf.fTime = Time.time;
        rf.v2Position = new Vector2( lastPos.x, lastPos.y );
        rf.zRotation = lastRotZ;
        // Every sampled frame is tagged Character, whichever object this component sits on.
        rf.eObject = RecordingObject.Character;

        // have a rigidbody
        if( rb != null )
        {
            rf.zRotVelocity = rb.angularVelocity.z;
            rf.v2Velocity = new Vector2( rb.velocity.x, rb.velocity.y );
			
        }
        // is a moving object
        else if( mo != null )
        {
            rf.zRotVelocity = 0;
            rf.v2Velocity = mo.GetVelocity();
        }
        // invalid object
        else
        {
            rf.zRotVelocity = 0;
            rf.v2Velocity = new Vector2( 0 , 0 );
        }

        return rf;
    }

	public static RecordingFrame StoreSpecialFrame( string objName, RecordingObject eObject, string animName )
	{
		RecordingFrame rf = new RecordingFrame();
        rf.fTime = Time.time;
        rf.eObject = eObject;
		rf.strTargetObject = objName;
        rf.strAnimName = animName;

        return rf;
	}
	
	public static void ForceRecordSpecialFrame( string objName, RecordingObject eObject )
	{
		VCRManager.OnRecordFrame( 0, StoreSpecialFrame( objName, eObject, null ) );	
	}
	
	public static void ForceRecordSpecialFrame( string objName, string animName, RecordingObject eObject )
	{
		VCRManager.OnRecordFrame( 0, StoreSpecialFrame( objName, eObject, animName ) );	
	}

	
    public virtual void ForceRecordFrame()
    {
        VCRManager.OnRecordFrame( objIdx, StoreCurrentFrame() );
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        VCRManager.OnRecordFrame( objIdx, StoreCurrentFrame() );
    }
    
    public virtual void OnCollisionEnter(Collision collisionInfo)
    {
        VCRManager.OnRecordFrame( objIdx, StoreCurrentFrame() );
    }

    public virtual void Update()
    {
        // fIntervalTimer starts at zero and fInterval stays zero until SetMinIntervalThreshold is
        // called, so by default every Update checks the thresholds.
        fIntervalTimer -= Time.deltaTime;
        
        if( fIntervalTimer <= 0 )
        {
            // if we are outside one of the thresholds, record!
            if( (xform.localPosition - lastPos).magnitude > threshPos || 
                (xform.localScale - lastScale).magnitude > threshScale ||
                Mathf.Abs(xform.localRotation.eulerAngles.z - lastRotZ) > threshRotZ )
            {
                VCRManager.OnRecordFrame( objIdx, StoreCurrentFrame() );
            }

            // The timer resets whether or not a frame was recorded, so the interval spaces out
            // checks rather than recordings.
            fIntervalTimer = fInterval;
        }
    }

    public virtual void Main ()
    {
    }
}
