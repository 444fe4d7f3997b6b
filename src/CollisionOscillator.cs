/*
 * Animates a target object's local x and y position, z rotation and x and y scale with eased sine
 * waves after the ball hits or enters this object. Start records the target's original transform,
 * and every run ends in ResetObject, which restores it and rearms the effect. While active, Update
 * advances a shared timer, derives an ease multiplier from it and applies each enabled channel's
 * Oscillate result on top of the original values.
 */
using UnityEngine;

[System.Serializable]
public class AnimSettings 
{
	// animator script computes each frame as...
	// y = (sin(time*frequency*pi*easeMultiplier) + phase)*amplitude
	public bool enabled = false;
	public float frequency = 1.0f;
	public float amplitude = 1.0f;
	public float phase = 0.0f;
}

[System.Serializable]
public class AnimData
{
	public AnimSettings x;
	public AnimSettings y;
}

[System.Serializable]
public class CollisionOscillator : MonoBehaviour {
	public GameObject animTarget;
	public float animTime = 1.0f;
	public float easeInPct = 0.25f;
	public float easeOutPct = 0.25f;
	
	public AnimData animPosition;
	public AnimSettings animRotationZ;
	public AnimData animScale;
	
	public bool basketballOnly = true;
	
	private bool bActive = false;
	
	private float fTotalTimer = 0.0f;
	
	private Vector3 v3originalPos = new Vector3(0.0f, 0.0f, 0.0f);
	private float originalRotZ = 0.0f;
	private Vector3 v3originalScale = new Vector3(1.0f, 1.0f, 1.0f);

	private float fEaseInTime;
	private float fEaseOutTime;
	private float fEaseOutBase;
	private float fEaseMult;
	
	/// <summary>
	/// Originals must be captured before ResetObject, which writes them back and computes the ease
	/// windows.
	/// </summary>
	public virtual void Start () {
		v3originalPos = animTarget.transform.localPosition;
	    Quaternion q = animTarget.transform.localRotation;
		originalRotZ = q.eulerAngles.z;
		v3originalScale = animTarget.transform.localScale;
		ResetObject();
	}
	
	public virtual void ResetObject()
	{
		animTarget.transform.localPosition = v3originalPos;
		
		Quaternion q = animTarget.transform.localRotation;
		Vector3 v3temp = q.eulerAngles;
		v3temp.z = originalRotZ;
		q.eulerAngles = v3temp;
		animTarget.transform.localRotation = q;
		
		animTarget.transform.localScale = v3originalScale;
		
		bActive = false;
		// With animTime 1, easeInPct 0.25 and easeOutPct 0.25, the wave ramps up over 0 to 0.25 s,
		// runs at full strength until 0.75 s, then winds down until the reset at 1 s.
		fEaseInTime = animTime * easeInPct;
		fEaseOutTime = animTime * easeOutPct;
		fEaseOutBase = animTime - fEaseOutTime;
		fTotalTimer = 0.0f;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if( basketballOnly && other.gameObject && other.gameObject.name != "BasketBall" ) return;
		
		// Unlike a collision, entering the trigger starts the effect without logging a frame.
		if(!bActive)
			bActive = true;
	}
	
	public virtual void OnCollisionEnter(Collision collisionInfo)
	{
		if( basketballOnly && collisionInfo.gameObject && collisionInfo.gameObject.name != "BasketBall" ) return;
		
		if(!bActive)
		{
			Activate ();
			if ( VCRManager.IsRecordMode() )
				VCRRecordingController.ForceRecordSpecialFrame(gameObject.name, RecordingObject.PanningBox);
		}
	}
	
	virtual public void Activate()
	{
		bActive = true;
	}
	
	public virtual float Oscillate(AnimSettings data)
	{
		// The ease multiplier scales the sine's argument, not its size; phase shifts the result
		// before amplitude scales it. With frequency 1 and full ease, one cycle takes 2 seconds.
		return ((Mathf.Sin(fTotalTimer * data.frequency * Mathf.PI * fEaseMult) + data.phase) * data.amplitude);
	}
	
	public virtual void  Update ()
	{
		if(bActive)
		{
			fTotalTimer += Time.deltaTime;
			
			if(fTotalTimer < fEaseInTime)
			{
				// A zero easeInPct makes fEaseInTime 0, so this branch is never taken and no
				// division by zero happens here.
				fEaseMult = fTotalTimer / fEaseInTime;
				fEaseMult = Mathf.Min(1.0f, fEaseMult);
			}
			else if(fTotalTimer >= fEaseOutBase)
			{
				// Falls from 1 to 0 across the ease-out window, clamped. Zero easeOutPct would
				// divide by zero here.
				fEaseMult = 1.0f - (fTotalTimer - fEaseOutBase) / fEaseOutTime;
				fEaseMult = Mathf.Max(0.0f, Mathf.Min(1.0f, fEaseMult));
			}
			else
			{
				fEaseMult = 1.0f;
			}
			
			// Each channel rewrites only its own component, so disabled axes keep whatever value
			// they already have.
			if(animPosition.x.enabled) {
				float vecPos = v3originalPos.x + Oscillate(animPosition.x);
				Vector3 v3temp = animTarget.transform.localPosition;
				v3temp.x = vecPos;
				animTarget.transform.localPosition = v3temp;
			}
			if(animPosition.y.enabled) {
				float vecPos = v3originalPos.y + Oscillate(animPosition.y);
				Vector3 v3temp = animTarget.transform.localPosition;
				v3temp.y = vecPos;
				animTarget.transform.localPosition = v3temp;				
			}
			if(animRotationZ.enabled) {
				// Oscillate works in radians; multiplying by 180 / PI turns it into degrees for
				// eulerAngles.
				float rotZ = originalRotZ + (Oscillate(animRotationZ) * (180 / Mathf.PI));
				Quaternion q = animTarget.transform.localRotation;

				Vector3 v3temp = q.eulerAngles;
				v3temp.z = rotZ;
				q.eulerAngles = v3temp;
				animTarget.transform.localRotation = q;
			}
			if(animScale.x.enabled) {
				float scaleX = v3originalScale.x + Oscillate(animScale.x);
				Vector3 v3temp = animTarget.transform.localScale;
				v3temp.x = scaleX;
				animTarget.transform.localScale = v3temp;
			}
			
			if(animScale.y.enabled) {
				float scaleY = v3originalScale.y + Oscillate(animScale.y);
				Vector3 v3temp = animTarget.transform.localScale;
				v3temp.y = scaleY;
				animTarget.transform.localScale = v3temp;				
			}
				
			if(fTotalTimer >= animTime)
			{
				ResetObject();
			}
		}
	}
	
	public virtual void Main(){}
}
