/*
 * Keeps the ball's timers and collision scoring. OnTrajectoryEnd starts the in-air, idle and shot
 * timers, and FixedUpdate advances them. Collisions reset or score the in-air bonus through
 * ScoreKeeper, depending on whether the nearest Barrier up the hierarchy allows it. Floating mode
 * bobs the ball around a fixed height and counts as idle.
 */
using UnityEngine;

[System.Serializable]
public class Basketball : MonoBehaviour {

	public bool isBasketball = true;
	public float xThreshold;
	public float yThreshold;
	
	private bool inAirTimerStarted = false;
	private float inAirTimer;
	private float idleTimer;
	private bool idleTimerStarted = false;
	private float shotTimer;
	private bool shotTimerStarted = false;
	private Vector2 lastPosition2D;
	private float nextInAirBonusTime = 2.0f;
	/// <summary>
	/// Set only in StartShotTimer, so StartFloating and the idle check need that call first;
	/// OnTrajectoryEnd makes it before the next physics step.
	/// </summary>
	private Rigidbody rigidBody;
	/// <summary>
	/// Starts at the zero vector, so the first idle check measures from the origin.
	/// </summary>
	private Vector3 prevPosition;
	private ParticleEmitter pemit;//Added for floating Alien with trail
	private bool isFloating;             //Added for floating Alien with trail
	private float floatTimer;                //Added for floating Alien with trail
	private float originalY;                   //Added for floating Alien with trail

	public virtual void OnTrajectoryEnd()
	{
		// Forces a recorded frame at trajectory end when a VCRRecordingController is on the ball.
		VCRRecordingController vcrc	= this.gameObject.GetComponent(typeof(VCRRecordingController)) as VCRRecordingController;
		
		if(vcrc)
			vcrc.ForceRecordFrame();
		
		StartInAirTimer();
		StartIdleTimer();
		StartShotTimer();
	}

	public virtual void StartInAirTimer()
	{
		inAirTimer = 0;
		nextInAirBonusTime = 2.0f;
		inAirTimerStarted = true;
	}
	
	public virtual void StopInAirTimer() {
		inAirTimerStarted = false;
		nextInAirBonusTime = 2.0f;
	}

	public virtual void StartIdleTimer() {
		idleTimer = 0;
		idleTimerStarted = true;
	}
	
	public virtual void StopIdleTimer() {
		idleTimer = 0;
		idleTimerStarted = false;
	}
	
	public virtual void StartShotTimer()
	{
		shotTimer = 0;
		shotTimerStarted = true;
		rigidBody = this.gameObject.rigidbody;
	}

	public virtual void StopShotTimer() {
		shotTimer = 0;
		shotTimerStarted = false;
	}

	//Added for floating Alien with trail begin
    public virtual void StartFloating()
    {
     isFloating = true;
     floatTimer = 0;
     originalY = rigidBody.transform.position.y;
     // Starting at -1 means the idle timer must climb one extra second before it reaches the same
     // values.
     idleTimer = -1;
    }
    
    public virtual void StopFloating()
    {
     isFloating = false;
     BroadcastMessage("turnOnParticles");
    }
    
    public virtual void Update()
    {
    	if(isFloating == true)
    	{
    	BroadcastMessage("turnOffParticles");
    	floatTimer += Time.deltaTime;
    	// One cycle takes 2 seconds of floatTimer: at 0.5 the ball is 0.05 below originalY, and at
    	// 1.5 it is 0.05 above.
    	float yVariance = -Mathf.Sin(floatTimer * 1 * Mathf.PI) * 0.05f;
    	Vector3 floatPosition = rigidBody.transform.position;
    	floatPosition.y = originalY + yVariance;
     	rigidBody.transform.position = floatPosition;
    	}
    }
    //Added for floating Alien with trail End
    
	public virtual void FixedUpdate () {

		if (idleTimerStarted) {
			//find velocity
			if (rigidBody.IsSleeping() || isFloating == true || (Mathf.Abs(rigidBody.transform.position.x - prevPosition.x) / Time.fixedDeltaTime <= xThreshold && Mathf.Abs(rigidBody.transform.position.y - prevPosition.y) / Time.fixedDeltaTime <= yThreshold)) {
				idleTimer += Time.deltaTime;
				prevPosition = rigidBody.transform.position;
			} else {
				// Any faster step restarts the idle count from zero.
				idleTimer = 0;
				prevPosition = rigidBody.transform.position;
			}
		}		
		
		if (inAirTimerStarted == true) {
		
			inAirTimer += Time.deltaTime;
		}

		if (shotTimerStarted == true) {
			shotTimer += Time.deltaTime;
		}
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		if (collision == null)
			return;

		Barrier barrier = null;
		
		GameObject curGameObject = collision.gameObject;
		
		// Walks up from the hit object to the first ancestor that holds a Barrier, itself
		// included.
		while (curGameObject != null && curGameObject.GetComponent("Barrier") == null) {
			if (curGameObject.transform.parent)
				curGameObject = curGameObject.transform.parent.gameObject;
			else
				curGameObject = null;
		}
		
		if (curGameObject != null)
			barrier = curGameObject.GetComponent("Barrier") as Barrier;

		// Contact resets the in-air time unless the Barrier turns off collisionScoresInAirBonus.
		if (curGameObject == null || barrier == null || barrier.collisionScoresInAirBonus)
			inAirTimer = 0;
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision == null)
			return;
			
		Barrier barrier = null;
		
		GameObject curGameObject = collision.gameObject;
		
		while (curGameObject != null && curGameObject.GetComponent("Barrier") == null) {
			if (curGameObject.transform.parent)
				curGameObject = curGameObject.transform.parent.gameObject;
			else
				curGameObject = null;
		}
		
		if (curGameObject != null)
			barrier = curGameObject.GetComponent("Barrier") as Barrier;

		if (curGameObject == null || barrier == null || barrier.collisionScoresInAirBonus) {
			// The bonus is scored with the time reached so far, before the reset.
			ScoreInAirBonus();
			inAirTimer = 0;
		}
			
		// Barrier collisions score even when the in-air bonus is turned off.
		if (barrier != null)
			ScoreKeeper.ScoreBarrierCollision(barrier, this.gameObject.transform.position);	
	}
	
	public virtual void ScoreInAirBonus()
	{
		// Also called through SendMessage from Basket when the ball drops into the basket.
		ScoreKeeper.ScoreInAirBonus(inAirTimer, this.gameObject.transform.position);
		inAirTimer = 0;
	}

    public virtual void OnDisable() {
		Debug.Log("Ball disabled!");
    }

    public virtual void OnEnable() {
		Debug.Log("Ball enabled!");
    }
	
	public virtual float GetIdleTimer()
	{
		return idleTimer;
	}
	
	public virtual float GetShotTimer()
	{
		return shotTimer;
	}

}
