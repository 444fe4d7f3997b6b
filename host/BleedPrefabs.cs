// The desktop level editor's prefabs (BLEEDPrefabs/*).
using System;
using UnityEngine;

public static partial class Prefabs {
	static void RegisterBleed() {
		Register("BLEEDPrefabs/BLEEDInstance", () => Make("BLEEDInstance", typeof(BLEEDLevelSaveLoad), typeof(BLEEDUI), typeof(BLEEDPrefabSelection)));
		// The editor's light, which BLEEDEditorCamera tints from the level's Light_R/G/B and Intensity.
		Register("BLEEDPrefabs/BLEEDLight", () => Make("BLEEDLight", typeof(Light)));
	}
}
