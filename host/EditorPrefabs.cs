// What the touch editor needs of the level prefabs beyond GamePrefabs/*: the depth range its tray items are placed in.
using System;
using UnityEngine;

public static partial class Prefabs {
	static void RegisterEditor() {
		// Placed items stack just in front of the level's plane (z 0), the one being dragged at z -1.
		foreach (GameObject g in Resources.LoadAll("GamePrefabs", typeof(GameObject))) {
			InGameEditorObjectParams p = Get<InGameEditorObjectParams>(g);
			if (p) { p.minZ = -1; p.maxZ = 0; }
		}
	}
}
