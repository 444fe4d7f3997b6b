/*
 * Adds upward acceleration to the object's rigidbody on every physics step once OnTrajectoryEnd
 * has been received. A plain ball keeps this lift from then on. An alien ball also broadcasts
 * particle messages and stops lifting once its countdown reaches alienGravityChangeTime or it
 * rises to alienHeightTurnOffPoint.
 */
using System;
using UnityEngine;

[Serializable]
public class GravityChanger : MonoBehaviour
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
	
	
	public GravityChanger()
	{
		gravityRemovingMultiplier = 1;
	}
	
	public virtual void Start()
	{
		if(alienBall==true)
        {
			alienInitialHeight = transform.position.y;
			// Example: an object starting at y 2 with a change height of 3 has its cutoff at y 5.
			alienHeightTurnOffPoint = alienInitialHeight + alienGravityChangeHeight;
		}
	}

	public virtual void OnTrajectoryEnd()
	{
		alienHeightChecker = transform.position.y;
		removingGravity = true;
		alienStartCountdown = true;
	}
	
	
	public virtual void FixedUpdate()
	{
		if( removingGravity == true && !alienBall )
        {
			// ForceMode.Acceleration ignores mass, so a multiplier of 1 adds 9.81 units per second
			// squared upward for any ball.
			rigidbody.AddForce( new Vector3(0,1,0) * gravityRemovingMultiplier * 9.81f, ForceMode.Acceleration );
		}
        else if( removingGravity == true && alienBall == true)
        {
			// This is broadcast on every step while lifting, not only once.
			BroadcastMessage("turnOnParticles");
			rigidbody.AddForce( new Vector3(0,1,0) * gravityRemovingMultiplier * 9.81f, ForceMode.Acceleration );
			
			if( alienStartCountdown == true )
            {
					alienGravityCountdown += Time.deltaTime;
					alienHeightChecker = transform.position.y;
					// Stops when either limit is met and resets the countdown so a later
					// trajectory end starts it from zero.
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
