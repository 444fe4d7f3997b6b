/*
 * Holds the score values for a collision surface and takes a collider id from ScoreKeeper in
 * Start; GetColliderId gives 0 before Start.
 */
using UnityEngine;

[System.Serializable]
public class Barrier : MonoBehaviour {
	public int multiplyScore;
	public int addScore;
	public bool collisionScoresInAirBonus = true;
	
	private int colliderId;

	public virtual int GetColliderId() {
		return colliderId;
	}

	public virtual void Start()
	{
		colliderId = ScoreKeeper.GetUniqueColliderId();
	}
}
