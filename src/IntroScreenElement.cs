/*
 * Animates an intro-screen element into its final local position and scale. Start moves the
 * element introOffset away from its target in the chosen direction, waits timeActivated seconds,
 * then sets one of three flags: instantlyGo to snap into place, movingNow to slide in, or scaleMe
 * (plus movingNow if offset) to grow from zero. Update reads these flags each frame and clears
 * each one once its target is reached. With hdOnly set, the renderer is hidden unless the current
 * resolution is e1024x768.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class IntroScreenElement : MonoBehaviour
{
	public float finalXPosition;
	public float finalYPosition;
	public float finalZPosition;
	public float timeActivated;
	public float introOffset = 15f;
	public IntroDirectionEnum introDirectionChooser;
	public bool scaleUp;
	public bool instantElement;
	public bool hdOnly;

	private float elementVelocityBase;

	/// <summary>
	/// Acceleration term shared by all movement axes; it grows by one unit per second of sliding
	/// and is never reset.
	/// </summary>
	private float elementVelocityCurve;

	private float differenceX;

	private bool movingNow;

	private bool instantlyGo;

	private bool scaleMe;

	private float differenceScale;

	private float scaleVelocityBase;

	private float scaleVelocityCurve;

	private float targetXScale;

	private float targetYScale;

	public virtual System.Collections.IEnumerator Start()
	{
		if (hdOnly && DPGame.GetCurrentResolution() != ResolutionsEnum.e1024x768)
		{
			gameObject.renderer.enabled = false;
		}
		targetXScale = transform.localScale.x;
		targetYScale = transform.localScale.y;
		float initialXPosition = finalXPosition;
		float initialYPosition = finalYPosition;
		IntroDirectionEnum introDirection = introDirectionChooser;
		// Any other direction value leaves the position untouched, so the element slides from
		// wherever it was placed.
		if (introDirection == IntroDirectionEnum.FromLeft)
		{
			initialXPosition -= introOffset;
			transform.localPosition = new Vector3(initialXPosition, initialYPosition, finalZPosition);
		}
		else if (introDirection == IntroDirectionEnum.FromRight)
		{
			initialXPosition += introOffset;
			transform.localPosition = new Vector3(initialXPosition, initialYPosition, finalZPosition);
		}
		else if (introDirection == IntroDirectionEnum.FromBottom)
		{
			initialYPosition -= introOffset;
			transform.localPosition = new Vector3(initialXPosition, initialYPosition, finalZPosition);
		}
		if (instantElement)
		{
			yield return new WaitForSeconds(timeActivated);
			instantlyGo = true;
		}
		else if (scaleUp)
		{
			// Both X and Y scale start at zero; the original scale was saved in targetXScale and
			// targetYScale above.
			transform.localScale = new Vector3(0f, transform.localScale.y, transform.localScale.z);
			transform.localScale = new Vector3(transform.localScale.x, 0f, transform.localScale.z);
			yield return new WaitForSeconds(timeActivated);
			// The element only slides if a direction actually offset it.
			if (initialXPosition != finalXPosition || initialYPosition != finalYPosition)
			{
				movingNow = true;
			}
			scaleMe = true;
		}
		else
		{
			yield return new WaitForSeconds(timeActivated);
			movingNow = true;
		}
	}

	public virtual void Update()
	{
		if (movingNow)
		{
			if (transform.localPosition.x > finalXPosition)
			{
				// Each step is deltaTime plus the growing curve, so speed rises every frame. It is
				// capped at the remaining distance so the last step lands on the target. Example
				// at 60 fps: the first step is about 0.033 units; after one second the curve is 1
				// and steps are about 1.017 units per frame.
				elementVelocityCurve += 1f * Time.deltaTime;
				differenceX = transform.localPosition.x - finalXPosition;
				elementVelocityBase = Mathf.Min(Time.deltaTime + elementVelocityCurve, differenceX);
				transform.Translate(-elementVelocityBase, 0, 0);
			}
			if (transform.localPosition.x < finalXPosition)
			{
				elementVelocityCurve += 1f * Time.deltaTime;
				differenceX = finalXPosition - transform.localPosition.x;
				elementVelocityBase = Mathf.Min(Time.deltaTime + elementVelocityCurve, differenceX);
				transform.Translate(elementVelocityBase, 0, 0);
			}
			// Only upward Y movement is handled, which matches FromBottom, the only direction that
			// offsets Y.
			if (transform.localPosition.y < finalYPosition)
			{
				float differenceY = finalYPosition - transform.localPosition.y;
				elementVelocityCurve += 1f * Time.deltaTime;
				elementVelocityBase = Mathf.Min(Time.deltaTime + elementVelocityCurve, differenceY);
				transform.Translate(0, elementVelocityBase, 0);
			}
			// Sliding stops only when both X and Y equal their finals.
			if (transform.localPosition.x == finalXPosition)
			{
				if (transform.localPosition.y == finalYPosition)
				{
					movingNow = false;
				}
			}
		}
		float scaleRatio = default(float);
		if (scaleMe)
		{
			if (transform.localScale.x < targetXScale)
			{
				differenceScale = targetXScale - transform.localScale.x;
				// The ratio keeps Y growing in step with X so the original aspect is kept. For a
				// target of 2 by 1, each step adds s to X and s/2 to Y. A zero target X never
				// reaches this line, because 0 < 0 is false.
				scaleRatio = targetYScale / targetXScale;
				// Scaling accelerates twice as fast as sliding.
				scaleVelocityCurve += 2f * Time.deltaTime;
				scaleVelocityBase = Mathf.Min(Time.deltaTime + scaleVelocityCurve, differenceScale);
				transform.localScale += new Vector3(scaleVelocityBase, scaleVelocityBase * scaleRatio, 0);
			}
			// Only X is checked; Y ends wherever the proportional steps leave it.
			if (transform.localScale.x == targetXScale)
			{
				scaleMe = false;
			}
		}
		if (instantlyGo)
		{
			transform.localPosition = new Vector3(finalXPosition, finalYPosition, finalZPosition);
			instantlyGo = false;
		}
	}

	public virtual void Main()
	{
	}
}
