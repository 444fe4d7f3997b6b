using UnityEngine;

[System.Serializable]
public class Basket : MonoBehaviour {
	public int multiplyScore;
	public int addScore;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent("Basketball") == null) {
			return;
		}
		
		// Only a falling or level ball scores, so one passing up through the basket is ignored.
		if (other.rigidbody.velocity.y > 0) {
			return;
		}
		
		// Fixing ball position here in order to make sure it is centered in the basket
		float basketX = gameObject.transform.position.x;
		Vector3 ballPosition = other.gameObject.transform.position;
		ballPosition.x = basketX;
		other.gameObject.transform.position = ballPosition;
		
		// The in-air bonus is paid before the basket score.
		other.gameObject.SendMessage("ScoreInAirBonus");
		ScoreKeeper.ScoreBasket(this);
		
		if(VCRManager.IsPlaybackMode() && !DPGame.gFronEnd.IsPlayingClip())
		{
			DPGame.gFronEnd.PlayCelebrationClip();
		}
	}
}
