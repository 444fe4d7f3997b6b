/*
 * Each frame, sets the camera to no rotation for LandscapeLeft and to 180 degrees about z for
 * LandscapeRight; any other orientation keeps the last rotation.
 */
using UnityEngine;

[System.Serializable]
public class CameraRotate : MonoBehaviour {

	public static Quaternion upright = Quaternion.Euler(0, 0, 0);
	public static Quaternion upsidedown = Quaternion.Euler(0, 0, 180);
	
	public virtual void Update () 
	{
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
		{
			this.gameObject.camera.transform.rotation = upright;
		}
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
		{
			this.gameObject.camera.transform.rotation = upsidedown;
		}
	}
}
