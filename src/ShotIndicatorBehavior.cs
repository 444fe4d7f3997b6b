/*
 * Destroys its parent object, itself included, three seconds after Start begins.
 */
using UnityEngine;

[System.Serializable]
public class ShotIndicatorBehavior : MonoBehaviour
{
	// Use this for initialization
	System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds(3);
		Destroy(transform.parent.gameObject);
	}
}
