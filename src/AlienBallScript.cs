/*
 * Lifts the body with an upward acceleration after its trajectory ends, then stops when a time
 * limit or a height ceiling is reached. Start sets the ceiling, OnTrajectoryEnd arms the flags,
 * and FixedUpdate applies the force and checks both limits on each physics step.
 */
using UnityEngine;

[System.Serializable]
public class AlienBallScript : MonoBehaviour {

	public float gravityRemovingMultiplier = 1.0f;
	public float gravityChangeTime;
	public float gravityChangeHeight;
	
	private bool removingGravity = false;
	private bool startCountdown = false;
	private float gravityCountdown = 0;
	private float heightTurnOffPoint;
	private float initialHeight;
	private float heightChecker;
	
	public virtual void Start()
	{
		initialHeight = transform.position.y;
		// The ceiling is measured from the height at Start, not at trajectory end: a start y of 1
		// and a gravityChangeHeight of 3 stop the lift at y 4.
		heightTurnOffPoint = initialHeight + gravityChangeHeight;
	}
	
	public virtual void OnTrajectoryEnd()
	{
		heightChecker = transform.position.y;
		removingGravity = true;
		startCountdown = true;
	}
	
	
	public virtual void FixedUpdate () 
	{
		if(removingGravity == true)
		{
			// With a multiplier of 1 this adds 9.81 upward on every physics step; a multiplier of
			// 0.5 adds 4.905.
			rigidbody.AddForce(new Vector3(0,1,0) * gravityRemovingMultiplier * 9.81f, ForceMode.Acceleration);
		}
		
		if(startCountdown == true)
		{
			gravityCountdown += Time.deltaTime;
			heightChecker = transform.position.y;
			// Either limit ends the lift. A gravityChangeTime of 2 with a 0.02 step gives at most
			// 100 steps, and resetting the counter lets the next trajectory start from zero.
			if(gravityCountdown >= gravityChangeTime || heightChecker >= heightTurnOffPoint)
			{
				removingGravity = false;
				startCountdown = false;
				BroadcastMessage("turnOffParticles");
				gravityCountdown = 0;
				heightChecker = initialHeight;
			}
		}
	}
}
