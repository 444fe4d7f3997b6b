/*
 * Turns the object about Z in proportion to how far it moved along X since the last frame.
 * ResetLastX makes the current X the reference point, so the next frame sees no movement.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MovementRotation : MonoBehaviour
{
	public float degreesPerMeter = 480f;

	private float lastX;

	public bool disabled;

	public virtual void ResetLastX()
	{
		lastX = gameObject.transform.position.x;
	}

	public virtual void Update()
	{
		float currentX = gameObject.transform.position.x;
		float newZ = default(float);
		Quaternion quaternion = default(Quaternion);
		Vector3 eulerAngles = default(Vector3);
		if (!disabled)
		{
			// Example: moving +0.1 along X at 480 degrees per unit subtracts 48 degrees from the Z
			// angle.
			newZ = (currentX - lastX) * degreesPerMeter;
			newZ = gameObject.transform.rotation.eulerAngles.z - newZ;
			quaternion = gameObject.transform.rotation;
			eulerAngles = quaternion.eulerAngles;
			eulerAngles.z = newZ;
			quaternion.eulerAngles = eulerAngles;
			gameObject.transform.rotation = quaternion;
		}
		// lastX is updated even while disabled, so re-enabling does not apply the movement made in
		// the meantime.
		lastX = currentX;
	}

	public virtual void Main()
	{
	}
}
