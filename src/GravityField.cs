/*
 * Pushes basketballs inside its trigger sideways toward the collider's vertical centre line, with
 * a strength chosen in Start from the current player's ball type. The push is strongest near the
 * bottom centre and fades to zero at the top and side edges.
 */
using System;
using UnityEngine;

[Serializable]
public class GravityField : MonoBehaviour
{
	public float power;
	public float beachBallPower;
	public float bowlingBallPower;
	public float fireballPower;
	
	float actualPower;
	
    public GravityField()
    {
		power = 1000;
		beachBallPower = 1000;
		bowlingBallPower = 1000;
		fireballPower = 1000;
		// Start recomputes this, so any power value serialized after construction still applies.
		actualPower = power;
    }
    public virtual void Start()
    {
		// Ball type 1 uses bowlingBallPower, 2 uses beachBallPower and 3 uses fireballPower; every
		// other value falls back to power.
		Player player = ScoreKeeper.playerScoreArray[ScoreKeeper.currentPlayerIndex] as Player;
        int ballType = player.ballType;
		
		if( ballType == 1 )
			actualPower = bowlingBallPower;
		else if( ballType == 2 )
			actualPower = beachBallPower;
		else if( ballType == 3 )
			actualPower = fireballPower;
		else if( ballType == BallsEnum.Basketball )
			actualPower = power;
		else
			actualPower = power;
    }

	public virtual void OnTriggerStay(Collider other)
	{
		// Check if its a basketball, but it may not have a rigidbody (if destroyed).
	    if (other.gameObject.GetComponent("Basketball") != null && other.attachedRigidbody)
	    { 
			// Example: bounds min y 0 and height 4 with the ball at y 1 give verticalPct 0.75;
			// centre x 0 and extent 2 with the ball at x 1 give horizontalPct 0.5.
			float verticalPct = 1f - (other.transform.position.y - collider.bounds.min.y) / collider.bounds.size.y;
			float horizontalDistance = (other.transform.position.x - collider.bounds.center.x);
			float horizontalPct = 1f - Mathf.Abs(horizontalDistance) / collider.bounds.extents.x;
			verticalPct = Mathf.Clamp(verticalPct, 0f, 1f);
			horizontalPct = Mathf.Clamp(horizontalPct, 0f, 1f);
			// The sign flips toward the centre, so the ball at x 1 is pushed in minus x by
			// actualPower times 0.375 times the fixed step.
			Vector3 v3Force = new Vector3(horizontalDistance >= 0 ? -1 : 1, 0, 0) * actualPower * verticalPct * horizontalPct * Time.fixedDeltaTime;
			Debug.Log("Bounds " + collider.bounds.min + " " + collider.bounds.max + " ballpos " + other.transform.position);
			Debug.Log("   vpct="+verticalPct+" hpct="+horizontalPct+"  v3force:"+v3Force);
			other.attachedRigidbody.AddForce(v3Force);
	    }
	}
	
}
