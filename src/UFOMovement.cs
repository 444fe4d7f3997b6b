/*
 * A collision moves the parent 10000 units along x and y, then starts a coroutine timeline: after
 * 0.9 seconds Update begins lifting the grandparent, and 0.4 seconds later the parent is destroyed
 * and the grandparent's renderer is hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class UFOMovement : MonoBehaviour
{
	private bool ufoFlying;

	private float velocityBase;

	private float velocityCurve;

	public virtual IEnumerator OnCollisionEnter()
	{
		Vector3 xShifted = transform.parent.position;
		xShifted.x += 10000f;
		transform.parent.position = xShifted;
		Vector3 yShifted = transform.parent.position;
		yShifted.y += 10000f;
		transform.parent.position = yShifted;
		yield return new WaitForSeconds(0.9f);
		ufoFlying = true;
		yield return new WaitForSeconds(0.4f);
		UnityEngine.Object.Destroy(transform.parent.gameObject);
		// This still reaches the parent because Unity destroys objects at the end of the frame.
		transform.parent.parent.renderer.enabled = false;
	}

	public virtual void Update()
	{
		if (ufoFlying == true)
		{
			// The speed grows by 0.08 each frame, not scaled by frame time, so on the third flying
			// frame the step is deltaTime plus 0.24.
			velocityCurve += 0.08f;
			velocityBase = Time.deltaTime + velocityCurve;
			transform.parent.parent.transform.Translate(0f, velocityBase, 0f);
		}
	}

	public virtual void Main()
	{
	}
}
