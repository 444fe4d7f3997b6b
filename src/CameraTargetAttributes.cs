using UnityEngine;

[System.Serializable]
public class CameraTargetAttributes : MonoBehaviour
{
	//Any information about the target that we might want to feed into the camera so that it is specific to that target
	//That is, the camera scripts will access any attributes that this script has
	//For example: If i have a ball target and an enemy target, i might want the camera to offset a little differently in either case, and this script would
	//be able to store that data. Or if i want the camera to Zoom out more for a jet, i can do that via this script.
	public Vector3 offsetCamera = new Vector3(0.0f, 0.0f, 0.0f); 
	/// <summary>
	/// Multiplies the camera's distance. 1 keeps the camera's own distance, larger values pull it
	/// further back.
	/// </summary>
	public float distanceModifier = 1.0f;
	/// <summary>
	/// Velocity scale for the look-ahead offset, capped per axis by maxLookAhead.
	/// </summary>
	public float velocityLookAhead = 0.15f;
	public Vector2 maxLookAhead = new Vector2(3.0f, 3.0f);
	
	public virtual void Main(){}
}
