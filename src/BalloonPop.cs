/*
 * When a collider carrying a Basketball component enters, hides the parent's renderer and destroys
 * this collider, which ends further triggers.
 */
using UnityEngine;

[System.Serializable]
public class BalloonPop : MonoBehaviour {

	
	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject.GetComponent("Basketball") != null) {
			this.transform.parent.renderer.enabled = false;
			Destroy(this.gameObject.collider);
			
		}
	}
}
