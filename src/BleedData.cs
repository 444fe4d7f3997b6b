/*
 * Serializable records for a saved layout, where each placed prefab has a name, a transform and
 * parameters.
 */
using System;
using UnityEngine;

[Serializable]
public class PlacedPrefabData {
	public string     name;
	public Vector3    pos;
	public Vector3    scale = new Vector3(1,1,1);
	public Quaternion rotation;
	public BLEEDParam[] @params;
}

[Serializable]
public class UserData {
	public PlacedPrefabData[] _layout;
}
