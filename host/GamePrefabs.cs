// The level prefabs (GamePrefabs/*, CorePrefabs/*): the level objects, characters and balls that a level's
// file names, and the play camera, global scripts and HUD that every level brings.
using System;
using UnityEngine;

public static partial class Prefabs {
	static void RegisterGame() {
	}
}
