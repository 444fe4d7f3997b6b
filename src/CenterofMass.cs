/*
 * Sets the attached rigidbody's center of mass once at start from two inspector offsets, z fixed
 * at zero.
 */
using UnityEngine;

[System.Serializable]
public class CenterofMass : MonoBehaviour
{
	public float centerOfMassX = 0.0f;
	public float centerOfMassY = 0.0f;
    
    // Use this for initialization
	public virtual void Start()
	{
        rigidbody.centerOfMass = new Vector3(centerOfMassX, centerOfMassY, 0);
	}
	
	public virtual void Main(){}
}
