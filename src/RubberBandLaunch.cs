using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ball's launcher. Pulling away from the ball stretches a rubber band: on release the ball
/// flies the opposite way, harder the longer the pull. Its targets (the character) hear the same
/// trajectory messages as the ball.
/// </summary>
[System.Serializable]
public class RubberBandLaunch : MonoBehaviour
{
	private	Rigidbody	rb;
	private	TouchInfo	localTouchInfo;
	private	bool		bWasDown;
	private bool		bStartShot = true;
	private List<GameObject> targets = new List<GameObject>();

	public	float		maxImpulsePower = 1000.0f;
	public	float		minDragDist = 0.5f;
	public	float		maxDragDist = 5.0f;
	public	int			simulationSteps = 30;
	// A pull starts only on a touch this close to the ball, so taps elsewhere (the pause button) do not shoot.
	public	float		grabRadius = 1.5f;

	// The predicted flight of the aimed shot, in world space; null when no shot is being aimed.
	public static Vector3[] sim_trajectory;

	public	Vector3[]	spawnPoints = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero };

	public virtual void Awake()
	{
		rb = GetComponent(typeof(Rigidbody)) as Rigidbody;
		localTouchInfo = new TouchInfo();
	}

	public virtual void AddTarget(GameObject target)
	{
		if (!targets.Contains(target))
			targets.Add(target);
	}

	private void Tell(string message, object value)
	{
		gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		foreach (GameObject target in targets)
			target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void OnTouchDown(TouchInfo touchInfo)
	{
		if (ScoreKeeper.IsInputEnabled() == false || bStartShot == false)
			return;
		if ((touchInfo.v3SSMouseStart - (Vector2)gameObject.transform.position).magnitude > grabRadius)
			return;

		rb.angularVelocity = Vector3.zero;
		bWasDown = true;
		localTouchInfo = touchInfo;
		Tell("OnTrajectoryStart", GetTrajectory());
	}

	public virtual void OnTouchDrag(TouchInfo touchInfo)
	{
		if (ScoreKeeper.IsInputEnabled() == false || bStartShot == false || bWasDown == false)
			return;

		localTouchInfo = touchInfo;
		Vector2 trajectory = GetTrajectory();
		sim_trajectory = Simulate(trajectory);
		Tell("OnTrajectoryUpdate", trajectory);
	}

	public virtual void OnTouchUp(TouchInfo touchInfo)
	{
		if (ScoreKeeper.IsInputEnabled() == false || bWasDown == false || bStartShot == false)
			return;

		localTouchInfo = touchInfo;
		Vector2 trajectory = GetTrajectory();
		bWasDown = false;
		bStartShot = false;
		sim_trajectory = null;

		rb.isKinematic = false;
		rb.useGravity = true;
		rb.AddForce(trajectory * maxImpulsePower);

		ScoreKeeper.OnShotStarted();
		Tell("OnTrajectoryEnd", null);
	}

	/// <summary>
	/// From the drag's end back to the ball, scaled so a pull of maxDragDist gives about one.
	/// </summary>
	public virtual Vector2 GetTrajectory()
	{
		Vector2 trajectory = (Vector2)gameObject.transform.position - localTouchInfo.v3SSMouseEnd;
		float length = trajectory.magnitude;
		if (length < 0.01f)
			return Vector2.zero;
		length = Mathf.Min(Mathf.Max(length, minDragDist), maxDragDist);
		return trajectory.normalized * (length / (maxDragDist - minDragDist));
	}

	/// <summary>
	/// The points the ball would pass, a fixed step apart, under gravity alone.
	/// </summary>
	private Vector3[] Simulate(Vector2 trajectory)
	{
		Vector3[] points = new Vector3[simulationSteps];
		Vector3 velocity = (Vector3)(trajectory * maxImpulsePower) * (Time.fixedDeltaTime / rb.mass);
		Vector3 position = gameObject.transform.position;
		for (int i = 0; i < simulationSteps; i++)
		{
			velocity += Physics.gravity * Time.fixedDeltaTime * 2;
			position += velocity * Time.fixedDeltaTime * 2;
			points[i] = position;
		}
		return points;
	}

	/// <summary>
	/// Holds the ball still, out of the physics, at the spawn point, ready for the next shot; a ball
	/// left floating in water stops floating.
	/// </summary>
	public virtual void ResetSimulation(int spawnIndex)
	{
		gameObject.SendMessage("StopFloating", SendMessageOptions.DontRequireReceiver);
		bWasDown = false;
		bStartShot = true;
		sim_trajectory = null;
		StopSimulation();
		gameObject.transform.position = spawnPoints[spawnIndex];
		gameObject.active = true;
	}

	/// <summary>
	/// Takes the ball out of the physics where it is, as when it lands in water.
	/// </summary>
	public virtual void StopSimulation()
	{
		rb.useGravity = false;
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
	}
}
