// The desktop level editor's prefabs (BLEEDPrefabs/*).
using System;
using UnityEngine;

public static partial class Prefabs {
	static void RegisterBleed() {
	}
}
