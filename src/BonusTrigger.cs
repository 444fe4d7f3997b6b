/*
 * When a collider carrying a Basketball component enters, passes this trigger and the ball's
 * position to ScoreKeeper.ScoreBonusTrigger.
 */
using UnityEngine;

[System.Serializable]
public class BonusTrigger : MonoBehaviour {
	private int colliderId;
	public float multiplyScore;
	public int addScore;

	public virtual void OnTriggerEnter(Collider other) {
 		if (other.gameObject.GetComponent("Basketball") != null) {
			ScoreKeeper.ScoreBonusTrigger(this, other.gameObject.transform.position);
		}
	}
}
