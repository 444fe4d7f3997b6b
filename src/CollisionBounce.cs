using UnityEngine;

[System.Serializable]
public class CollisionBounce : MonoBehaviour {
	//this script bounces the target object upward when it hits this collider.
	//set an impulse force on the bounce depending on how fast the ball was going when it hit you.
	
	public bool isBallOnly = true;
	
	// bounce (downward to upward only) impulse = speed * multiplier 
	//consider making this a little less than 1 for more realistic results.
	public float multiplier = 1.0f; 
	public float maxForce = 10.0f;
	
	public float beachBallMultiplier = 1.0f;
	public float beachBallMaxForce = 10.0f;
	
	public float bowlingBallMultiplier = 1.0f;
	public float bowlingBallMaxForce = 10.0f;
	
	public float fireballMultiplier = 1.0f;
	public float fireballMaxForce = 10.0f;
	
	private float actualMultiplier = 1.0f;
	private float actualMaxForce = 10.0f;
	
	public virtual void Start()
	{
		// Reads the current player's ball type once, so a change after Start does not affect this
		// bouncer.
		Player player = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;
        int ballType = player.ballType;
		switch(ballType)
		{
			// Types 1 to 3 pick per-ball tuning; 0 and unknown values both use the default pair.
			case 1: // bowling ball
			actualMultiplier = bowlingBallMultiplier;
			actualMaxForce = bowlingBallMaxForce;
			break;
			case 2: // beach ball
			actualMultiplier = beachBallMultiplier;
			actualMaxForce = beachBallMaxForce;
			break;
			case 3: // fireball
			actualMultiplier = fireballMultiplier;
			actualMaxForce = fireballMaxForce;
			break;
			case BallsEnum.Basketball: // default ball
			actualMultiplier = multiplier;
			actualMaxForce = maxForce;
			break;
			default:
			actualMultiplier = multiplier;
			actualMaxForce = maxForce;
			break;
		}
	}
	
    public virtual void OnCollisionEnter (Collision collisionInfo) {
		
        if( isBallOnly && collisionInfo.gameObject && collisionInfo.gameObject.name != "BasketBall" ) return;
		
        // Colliders without a rigidbody get no impulse.
        if (collisionInfo.rigidbody) { // The only time we get a normal is when the object has a rigid body
			
			//The Speed of the collider is the magnitude of its velocity
			float colliderSpeed = collisionInfo.rigidbody.velocity.magnitude * actualMultiplier;
			// Caps speed after the multiplier, so maxForce bounds the final impulse size. Speed 8
			// with multiplier 2 gives 16, capped to 10.
			if(colliderSpeed > actualMaxForce)
				colliderSpeed = actualMaxForce;
			
			//Rather than projecting the object in the direction that it bounced, we want the ball to bounce upward. This way, the user has to recoordinate
			//The ball's momentum and trajectory instead of just letting it fly. So only add the force if the contact normal if positive.
			float upwardForce = -collisionInfo.contacts[0].normal.y;
			upwardForce = (upwardForce >= 0) ? upwardForce : 0;
			Vector3 colliderMotion = new Vector3(0.0f, upwardForce, 0.0f);
			
			//Add the force/impulse to the rigidbody object
			collisionInfo.rigidbody.AddForce( colliderMotion * colliderSpeed , ForceMode.Impulse);
		}
    }
	
	public virtual void Main(){}
}
