/*
 * Moves an object in a straight line from a start point to an end point read from BLEEDParameters
 * on the same object, and reports its velocity. Start loads the parameters and clamps them. Update
 * advances a timer through sleep phases (startDelay first, then cycleDelay after each run) and
 * through moving phases that last duration seconds. A one-way object jumps back to the start for
 * each run; a twoWay object reverses.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MovingObject : MonoBehaviour
{
	public bool twoWay;
	[HideInInspector]
	public Vector3 startPos;
	[HideInInspector]
	public Vector3 endPos;
	[HideInInspector]
	public float duration;
	[HideInInspector]
	public float cycleDelay;
	[HideInInspector]
	public float startDelay;
	private bool direction = true;

	private float sleep;

	private float time;

	private Quaternion rotation;

	private Vector2 v2Velocity;

	public virtual void Start()
	{
		startPos.x = BLEEDParameters.GetValueByName(gameObject, "StartX");
		startPos.y = BLEEDParameters.GetValueByName(gameObject, "StartY");
		startPos.z = gameObject.transform.position.z;
		endPos.x = BLEEDParameters.GetValueByName(gameObject, "EndX");
		endPos.y = BLEEDParameters.GetValueByName(gameObject, "EndY");
		endPos.z = gameObject.transform.position.z;
		duration = BLEEDParameters.GetValueByName(gameObject, "Duration");
		cycleDelay = BLEEDParameters.GetValueByName(gameObject, "CycleDelay");
		startDelay = BLEEDParameters.GetValueByName(gameObject, "StartDelay");
		v2Velocity = new Vector2(0f, 0f);
		// The negated comparisons also replace NaN. A duration of at least 1 second keeps the
		// divisions in Update well away from zero.
		if (!(duration >= 1f))
		{
			duration = 1f;
		}
		if (!(cycleDelay >= 0f))
		{
			cycleDelay = 0f;
		}
		if (!(startDelay >= 0f))
		{
			startDelay = 0f;
		}
		// If start and end are the same, the object instead travels 20 units along +X from where
		// it was placed.
		if (startPos == endPos)
		{
			startPos = gameObject.transform.position;
			endPos = startPos;
			endPos.x = endPos.x + 20f;
		}
		gameObject.transform.position = startPos;
		sleep = startDelay;
	}

	public virtual Vector2 GetVelocity()
	{
		return v2Velocity;
	}

	public virtual void Update()
	{
		int iterations = 0;
		float remaining = Time.deltaTime;
		// Uses up the frame's time in pieces, so a frame that crosses a phase boundary carries the
		// leftover into the next phase. Example: with duration 2, time 1.9 and remaining 0.3, time
		// becomes 2.2. The extra 0.2 carries over, time resets, sleep becomes cycleDelay, and the
		// next pass spends the 0.2 sleeping.
		while (remaining > 0f)
		{
			if (!(sleep <= 0f))
			{
				sleep -= remaining;
				if (!(sleep >= 0f))
				{
					// Sleep ran out partway through the frame; the overshoot becomes the time left
					// for moving.
					remaining = 0f - sleep;
				}
				else
				{
					break;
				}
			}
			time += remaining;
			if (!(time <= duration))
			{
				remaining = time - duration;
				time = 0f;
				sleep = cycleDelay;
				if (twoWay)
				{
					direction = !direction;
				}
			}
			else
			{
				remaining = 0f;
			}
			gameObject.transform.position = ((!direction) ? Vector3.Lerp(endPos, startPos, time / duration) : Vector3.Lerp(startPos, endPos, time / duration));
			iterations = checked(iterations + 1);
			// Limits the loop to ten passes, so a long frame with short phases cannot loop
			// indefinitely.
			if (iterations > 10)
			{
				Debug.Log("MovingObject Script: BREAK! Over 10 iterations.");
				break;
			}
		}
		// Velocity is zero while sleeping. Otherwise it is the displacement of the current leg
		// divided by duration.
		if (!(sleep <= 0f))
		{
			v2Velocity = Vector2.zero;
		}
		else
		{
			Vector3 velocity = ((!direction) ? (startPos - endPos) : (endPos - startPos));
			velocity /= duration;
			v2Velocity = new Vector2(velocity.x, velocity.y);
		}
	}

	public virtual void Main()
	{
	}
}
