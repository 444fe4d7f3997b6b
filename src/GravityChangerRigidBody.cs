/*
 * Applies the same upward acceleration as GravityChanger, but starts it from Start instead of
 * waiting for a trajectory-end message. An alien ball also broadcasts particle messages on every
 * step while lifting.
 */
using System;
using UnityEngine;

[Serializable]
public class GravityChangerRigidBody : MonoBehaviour
{
	public float gravityRemovingMultiplier;
	public bool alienBall;
	
	bool removingGravity;
	
	public float alienGravityChangeTime;
	public float alienGravityChangeHeight;
	
	bool alienGravityChanger;
	bool alienStartCountdown;
	
    float alienGravityCountdown;
	float alienHeightTurnOffPoint;
	float alienInitialHeight;
	float alienHeightChecker;
	
	
	public GravityChangerRigidBody()
	{
		gravityRemovingMultiplier = 1;
	}
	
	public virtual void Start()
	{
		// Lifting begins as soon as the component starts.
		removingGravity = true;
		if(alienBall==true)
        {
			alienInitialHeight = transform.position.y;
			alienHeightTurnOffPoint = alienInitialHeight + alienGravityChangeHeight;
		}
	}
	
	
	public virtual void FixedUpdate()
	{
		if( removingGravity == true && !alienBall )
        {
			// ForceMode.Acceleration ignores mass; a multiplier of 1 adds 9.81 units per second
			// squared upward.
			rigidbody.AddForce( new Vector3(0,1,0) * gravityRemovingMultiplier * 9.81f, ForceMode.Acceleration );
		}
        else if( removingGravity == true && alienBall == true)
        {
			BroadcastMessage("turnOnParticles");
			rigidbody.AddForce( new Vector3(0,1,0) * gravityRemovingMultiplier * 9.81f, ForceMode.Acceleration );
			
			if( alienStartCountdown == true )
            {
					alienGravityCountdown += Time.deltaTime;
					alienHeightChecker = transform.position.y;
					// The alien stop check runs only while alienStartCountdown is true; once it is
					// met, it clears removingGravity and ends the lift.
					if( alienGravityCountdown >= alienGravityChangeTime || !(alienHeightChecker < alienHeightTurnOffPoint) )
                    {
						removingGravity = false;
						alienStartCountdown = false;
						BroadcastMessage("turnOffParticles");
						alienGravityCountdown = 0;
						alienHeightChecker = alienInitialHeight;
					}
			}
        }
	}
}
