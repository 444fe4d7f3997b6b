using UnityEngine;

[System.Serializable]
public class TapAimLaunch : MonoBehaviour
{
	private	Rigidbody	rb;
	private	TouchInfo	localTouchInfo;
	private	bool		bWasDown;
	private bool		bStartShot = true;

	public	float		maxImpulsePower = 1000.0f;			// max power for force knob (`aimBall` controls the length of the knob)
	public	float		minDragDist = 0.5f;
	public	float		maxDragDist = 25.0f;

	public	Vector3[]	spawnPoints = new Vector3[] {		new Vector3(-5.0f,10.0f,0.0f),
														new Vector3(16.0f,15.0f,0.0f),
														new Vector3(28.0f,9.0f,0.0f) };		// !!! WARNING: KEEP UPDATED !!!

	/////////////
	// overrides
	public virtual void Start()
	{
		rb = GetComponent(typeof(Rigidbody)) as Rigidbody;

		// Spawn point 0 is replaced by the object's scene position, so only entries 1 and 2 keep
		// their listed values.
		spawnPoints[0] = gameObject.transform.position;

		localTouchInfo = new TouchInfo();

		ResetSimulation(0);
	}

	public virtual void OnTouchDrag(TouchInfo touchInfo)
	{
		if (ScoreKeeper.IsInputEnabled() == false)
			return;

		if (bStartShot == false)
			return;

		// Draw the knob control from the ball
		localTouchInfo = touchInfo;

		gameObject.SendMessage("OnTrajectoryUpdate", GetTrajectory(), SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnTouchDown(TouchInfo touchInfo)
	{
		if (ScoreKeeper.IsInputEnabled() == false)
			return;

		if (bStartShot == false)
			return;

		// Reset angular velocity on every new drag... it fixes a bug caused by collisions with flippers, etc
		rb.angularVelocity = new Vector3(0,0,0);

		// Store away the graph center update the control
		bWasDown		= true;

		// Update the drag indicator
		localTouchInfo 	= touchInfo;

		gameObject.SendMessage("OnTrajectoryStart", null, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnTouchUp(TouchInfo touchInfo)
	{
		if (ScoreKeeper.IsInputEnabled() == false)
			return;

		// A release without a preceding press while shootable is ignored.
		if (bWasDown == false)
			return;

		if (bStartShot == false)
			return;

		// privatize and hide controls
		rb.useGravity = true;
		// Force is the trajectory (length at most maxDragDist/(maxDragDist-minDragDist), about
		// 1.02 with defaults) times maxImpulsePower.
		rb.AddForce(GetTrajectory()*maxImpulsePower);

		localTouchInfo 	= touchInfo;
		bWasDown		= false;
		// One shot only: further input is ignored until ResetSimulation sets bStartShot again.
		bStartShot 		= false;

		ScoreKeeper.OnShotStarted();

		gameObject.SendMessage("OnTrajectoryEnd", null, SendMessageOptions.DontRequireReceiver);
	}

	public virtual Vector2 GetTrajectory()
	{
		// Direction
		Vector2 trajectory = localTouchInfo.v3SSMouseEnd - (Vector2)gameObject.transform.position;

		// Length
		float length = trajectory.magnitude;
		// A near-zero drag aims straight up rather than normalizing a zero vector.
		if(length < 0.01f)
			trajectory = Vector2.up;

		// Normalize
		length = Mathf.Min(Mathf.Max(length, minDragDist), maxDragDist);
		float normLen = length/(maxDragDist - minDragDist);

		return (trajectory.normalized*normLen);
	}

	public virtual void ResetSimulation(int spawnIndex)
	{
		bWasDown 					= false;
		rb.useGravity 				= false;
		rb.velocity 				= new Vector3(0,0,0);
		rb.angularVelocity 			= new Vector3(0,0,0);
		// spawnIndex must index spawnPoints, 0 to 2 with the default list.
		gameObject.transform.position	= spawnPoints[spawnIndex];
		gameObject.active 				= true;
		bStartShot 					= true;
	}
}
