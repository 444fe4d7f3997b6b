/*
 * Plain records for the undo system. A block holds the change type, the target object and, for
 * position, scale, rotation and parameter changes, the before and after values. The wrapper
 * classes store vector and rotation components as objects for those slots.
 */
using UnityEngine;
using System;

[System.Serializable]	// serializable class means you can see the content of variables in Inspector view
public class BLEEDUndoBlock
{
	public UNDOTYPE type;
	public GameObject obj;
	public object newData;
	public object oldData;
	
	
}

[System.Serializable]
public class Vector3Object
{
	public float x;
	public float y;
	public float z;
	public Vector3Object(Vector3 v3)
	{
		x = v3.x;
		y = v3.y;
		z = v3.z;
	}
	public virtual Vector3 AsVector3()
	{
		return new Vector3(x,y,z);
	}
}


[System.Serializable]
public class QuaternionObject
{
	public float x;
	public float y;
	public float z;
	public float w;
	public QuaternionObject(Quaternion q)
	{
		x = q.x;
		y = q.y;
		z = q.z;
		w = q.w;
	}
	
	public virtual Quaternion AsQuaternion()
	{
		return new Quaternion(x,y,z,w);
	}
}
