/*
 * Plays a sound when an object enters this trigger or hits this collider, optionally only for the
 * object named BasketBall, and never restarts a sound still playing. PlaySound picks a random clip
 * if any are listed, then starts a loop timer that Update uses to cut looping clips off after
 * loopDuration seconds. Collisions in record mode also log a sound frame.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))] // sanity check
public class CollisionAudio : MonoBehaviour
{
	public AudioClip[] randomClips;
	public float loopDuration = 1.5f;
	public bool basketballOnly = true;
	
	private AudioSource audioSource;
	private float fLoopTimer;
	public virtual void Start()
	{
		audioSource = this.GetComponent(typeof(AudioSource)) as AudioSource;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if( basketballOnly && other.gameObject && other.gameObject.name != "BasketBall" ) return;

		if ( audioSource && !audioSource.isPlaying)
    	{
			PlaySound ();
		}
	}
		
	public virtual void OnCollisionEnter(Collision collisionInfo)
    {
		if( basketballOnly && collisionInfo.gameObject && collisionInfo.gameObject.name != "BasketBall" ) return;

		if ( audioSource && !audioSource.isPlaying )
    	{
			PlaySound ();
			if ( VCRManager.IsRecordMode() )
				VCRRecordingController.ForceRecordSpecialFrame(gameObject.name, RecordingObject.Sound);
		}
		
	}
   virtual
   public void PlaySound()
   { 		
		fLoopTimer = loopDuration;
		
		// if multiple sounds are listed, play a random one
		AudioClip clip = null;
		if (randomClips.Length > 0)
		{
			// Subtracting 0.001 keeps the index below Length even when Random.value is 1: with 4
			// clips, 0.999 * 4 = 3.996 truncates to 3, and a value of 0 gives -0.004, which
			// truncates to 0.
			int randomId = (int)((Random.value - 0.001f) * (float)randomClips.Length);
			clip = randomClips[randomId];
			if (clip)
				audioSource.clip = clip;
		}
		audioSource.Play ();       	
    }

    virtual
	public void  Update ()
	{
		// Only looping clips need stopping; the timer counts down from the last PlaySound while
		// the clip plays, and Stop fires on the frame it reaches zero.
		if (audioSource.isPlaying && audioSource.loop)
		{
			if( fLoopTimer > 0 )
			{
				fLoopTimer -= Time.deltaTime;
				
				if( fLoopTimer <= 0 )
					audioSource.Stop();
			}
		}
	}
    		
	public virtual void Main(){}
}
