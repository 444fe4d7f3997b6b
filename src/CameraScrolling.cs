using UnityEngine;

[System.Serializable]
public class CameraScrolling : MonoBehaviour
{
	Transform target; // The target that this camera will "follow"
	public float xSpringiness = 0.07f; //The spring constant to determine how loosely the camera follows object on the x axis. Lower value will result in looser following
	public float ySpringiness = 0.06f; //The spring constant to determine how loosely the camera follows object on the y axis. Lower value will result in looser following
	public float distance = 15.0f;
	
	//Camera Limits
	private LevelAttributes levelAttributes;
	private Rect cameraBounds;
	
	private bool targetLock = false;
	private RigidbodyInterpolation savedInterpolationSetting = RigidbodyInterpolation.None;
	
	public virtual void  Start ()
	{
		levelAttributes = LevelAttributes.GetInstance();
		cameraBounds = levelAttributes.GetCameraBounds();
		
		// reset the aspect ratio in case we've transitioned from another level that modified it
		gameObject.camera.ResetAspect();
		
		// adjust the unclamped camera so that the view is triggered by the ball, not the edge of the screen
		// this has to be done before we change the aspect since the difference will be more profound
		// the looser aspect we're targeting is
		cameraAspectFudge = Mathf.Clamp(1.5f / gameObject.camera.aspect, 0.8f, 1.0f);

		// modify the aspect of the camera to see a little more on the sides and top than the ipad
		gameObject.camera.aspect = (float)(gameObject.camera.aspect * cameraAspectFudge);
	}
	
	//Set the camera target
	public virtual void  SetTarget ( Transform newTarget, bool snap)
	{
		// Restore the saved interpolation on OLD target, if present
		if (target) {
			// Gives the old target back its saved interpolation before the saved value is
			// overwritten for the new target.
			Rigidbody lastTarget = target.GetComponent( typeof(Rigidbody) ) as Rigidbody;
			if (lastTarget) lastTarget.interpolation = savedInterpolationSetting;
		}
		
		// Set new target, save its previous interpolation setting and turn interpolation on
		target = newTarget;
		if (target) {
			Rigidbody newTargetRigidbody = target.GetComponent( typeof(Rigidbody) ) as Rigidbody;
			if (newTargetRigidbody) {
				// Saved so the mode can be put back when this target is replaced.
				savedInterpolationSetting = newTargetRigidbody.interpolation;
				newTargetRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			}
		}
		
		//Use this to force the camera to snap to its target if the game requires it.
		if(snap)
		{
			//Snap camera to target; Update eases from the camera's own position, so move it there
			unclampedCameraPosition = GetGoalPosition();
			transform.position = unclampedCameraPosition;
		}
		
	}

	public virtual void SetTarget( Transform newTarget )
	{
		SetTarget( newTarget, false );
	}
	
	public virtual Transform GetTarget()
	{
		return target;
	}
	
	//this will be the position that the camera is headed to
	private Vector3 unclampedCameraPosition = new Vector3(0.0f, 0.0f, 0.0f);
	
	// Sometimes our cameras are configured to allow 5:4 aspects, which looks bad on hi-def displays like
	// the new iPad. We modify the camera's aspect ratio slightly so that it's looking just a bit farther
	// horizontally, and correspondingly a touch lower vertically, than the natural aspect of the display.
	// This is lets us target our camera to a looser aspect with a corresponding tighter fov and zoom, and
	// get a better result on hi-def displays, which we might not have to tune for higher quality displays
	// like the iPad.
	private double cameraAspectFudge = 1.0f;

	//Exponential Easing
	public static float ExpConverge( float from, float to, float fraction )
	{
		// Moves fraction of the remaining gap toward to; 0 stays put, 1 snaps. With fraction
		// 0.07, from 0 and to 10 gives 0.7, and calling it each frame on the new value closes the
		// gap exponentially.
		return from + ( to - from ) * fraction;
	}
	
	/// <summary>
	/// Same per-axis step as the float overload, with one fraction shared by x, y and z.
	/// </summary>
	public static Vector3 ExpConverge( Vector3 from, Vector3 to, float fraction )
	{
		return new Vector3(
			from.x + ( to.x - from.x ) * fraction,
			from.y + ( to.y - from.y ) * fraction,
			from.z + ( to.z - from.z ) * fraction
		);
	}
	
	public virtual void Update(){
		
		// adjust the orthographic bounds of the camera (and the actual zoom) in response
		// to changes in the screen's aspect ratio or changes made to the target accuracy,
		// and the effects those things have on the camera bounds
		float orthographicSizeXAxis = GlobalTouchHandler.GetOrthographicSize() / .75f ;
		// Height over width of the screen, divided by the aspect factor set in Start. At 768x1024
		// with factor 1 this is 1.333, so the size becomes the x value times 1.333.
		float orthographicSizeYAxis = (Screen.height / (float)Screen.width) / (float)cameraAspectFudge;
		
		// Update Orthographic Camera Size
		// Our orthographic screen size (in world coordinates) will be the width of the screen
		// in world coordinates times the aspect. Alternatively you can think of it as the height
		// in world coordinates divided by the aspect. Here we use the width because our camera
		// view should be scaled along the x axis.
		gameObject.camera.orthographicSize = orthographicSizeXAxis * orthographicSizeYAxis;
		
		// The Camera's Position will "Chase" the target's position at a Slower Rate
		// This allows the Camera to have a little "Springiness" when following an object
		// We use a custom Exponential Easing algorithm to perform the sway effect that the camera will have when following the object.
		// The sway effect is different when following in different vertical directions, we we must separate the Y and X directions
		// so that the effect is desirable while travelling in the air and on the ground.
		Vector3 goalPosition = GetGoalPosition();
		// Springiness is applied only on x and y; z jumps straight to the goal so the camera
		// distance never lags.
		unclampedCameraPosition = new Vector3(
			ExpConverge(transform.position.x, goalPosition.x, xSpringiness), 
			ExpConverge(transform.position.y, goalPosition.y, ySpringiness), 
			goalPosition.z );
		
		// Compute any position correction required to clamp the camera on-screen
		// Final camera position is correction plus unclamped position
		Vector3 cameraCorrection = Vector3.zero;
		
		// move the camera into place temporarily; we'll move it back to where it should
		// be based on whether or not the correction had to alter things. This is more
		// CPU-intensive, but maintains the camera's apparent aspect ratio, and prevents
		// a glitchy camera move when the camera bounces off of one of the camera walls.
		transform.position = unclampedCameraPosition;
		
		// find the viewport coordinate of the target
		Vector3 v3TargetViewport = GetComponent<Camera>().WorldToViewportPoint(target ? target.position : goalPosition);
		
		// before we start testing for goal position, we have to make sure that
		// our orthographic camera size is not greater than the camera bounds x width.
		// this allows a large enough orthographic value that the camera bounds
		// are all we see on the x axis.
		if( orthographicSizeXAxis * 2 > (cameraBounds.xMax - cameraBounds.xMin) )
		{
			orthographicSizeXAxis = (cameraBounds.xMax - cameraBounds.xMin) / 2.0f;
			gameObject.camera.orthographicSize = orthographicSizeXAxis * orthographicSizeYAxis;
		}
		
		// test upper limit by finding world space of upper right corner, and see how far outside upper limit we are.
		Vector3 v3ViewStartWS = GetComponent<Camera>().ViewportToWorldPoint(new Vector3( 1, 1, v3TargetViewport.z));
		// Min with 0 keeps only a negative shift, applied when the top-right corner lies past xMax
		// or yMax.
		cameraCorrection.x = Mathf.Min( cameraBounds.xMax - v3ViewStartWS.x, 0 );
		cameraCorrection.y = Mathf.Min( cameraBounds.yMax - v3ViewStartWS.y , 0);
		// Applied before the lower test so the bottom-left corner is measured from the already
		// corrected position.
		transform.position = transform.position + cameraCorrection;
		
		// test lower limit by doing same thing again. If target violates upper limit above, offset is increased here.
		Vector3 v3ViewEndWS = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0, 0,  v3TargetViewport.z));
		// Max with 0 keeps only a positive shift. Running second, the lower bound wins when the
		// view is taller or wider than the bounds.
		cameraCorrection.x = Mathf.Max(cameraBounds.xMin - v3ViewEndWS.x, 0 );
		cameraCorrection.y = Mathf.Max( cameraBounds.yMin - v3ViewEndWS.y, 0 );
		
		// final update to the correction
		transform.position = transform.position + cameraCorrection;

	}
	
	public virtual Vector3 GetGoalPosition()
	{
		// With no target the goal is the current position, so the camera holds still.
		if (!target) return transform.position;
		// Typically calculates the Goal Position by taking the target's curent position and applying a specified offset and distance.
		// But in order to include more that this functionality, we use the Camera Target Attributes of the target, if we have them	
		Vector3 targetOffset = new Vector3(0, 0, 0);
		// Scales distance only. With distance 15 and modifier 2 the camera sits 30 units toward
		// negative z from the target.
		float distanceModifier = 1.0f; //Its faster to do a distanceModifier than to modify the destination's z positon after adding offset from targetOffset
		float velocityLookAheadModifier = 0.0f;
		Vector2 maxVelocityLookAhead = new Vector2(0, 0);
	    // Without this component the offset is zero, the modifier is 1 and look-ahead is off.
	    CameraTargetAttributes targetAttributes = target.GetComponent( typeof(CameraTargetAttributes) ) as CameraTargetAttributes;
		
		if(targetAttributes)
		{
			targetOffset = targetAttributes.offsetCamera;
			distanceModifier = targetAttributes.distanceModifier;
			velocityLookAheadModifier = targetAttributes.velocityLookAhead; 
			maxVelocityLookAhead = targetAttributes.maxLookAhead;
		}
		
		// The ball's center is at ground level. Lift it to ~eye level by adding targetOffset.y
		//Need to also move the camera forward some distance since the Depth that we can hit with the ball is very small.
		Vector3 goalPosition = target.position + new Vector3(targetOffset.x, targetOffset.y, targetOffset.z + -distance*distanceModifier); //distance is negated so that the camera is in front of the target
		
		// Scale the goal camera position so that it has a velocity lookahead in the direction of ball's motion.
		// This creates the effect that the camera is slightly ahead of the ball. With the maxVelocityLookAheadOffset,
		// we can cap how far the camera will go in either direction when moving fast. This offset is added to 
		// the goal position and this way we take into account the velocity lookahead.
		Vector3 targetVelocity = Vector3.zero;
		Vector3 lookAheadOffset = (targetVelocity * velocityLookAheadModifier);
		// maxVelocityLookAhead is used as a symmetric cap, so negative components would invert the
		// Clamp range.
		lookAheadOffset.x = Mathf.Clamp(lookAheadOffset.x, -maxVelocityLookAhead.x, maxVelocityLookAhead.x);
		lookAheadOffset.y = Mathf.Clamp(lookAheadOffset.y, -maxVelocityLookAhead.y, maxVelocityLookAhead.y);
		lookAheadOffset.z = 0.0f;
		goalPosition += lookAheadOffset;
		
		return goalPosition;
	}
	
	public virtual void Main(){}
}
