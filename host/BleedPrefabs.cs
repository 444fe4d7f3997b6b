// The desktop level editor's prefabs (BLEEDPrefabs/*).
using System;
using UnityEngine;

public static partial class Prefabs {
	static void RegisterBleed() {
		Register("BLEEDPrefabs/BLEEDInstance", () => Make("BLEEDInstance", typeof(BLEEDLevelSaveLoad), typeof(BLEEDUI), typeof(BLEEDPrefabSelection)));
		// The editor's light, which BLEEDEditorCamera tints from the level's Light_R/G/B and Intensity.
		Register("BLEEDPrefabs/BLEEDLight", () => Make("BLEEDLight", typeof(Light)));
		// The in-game touch editor and its tray's background.
		Register("FrontEndPrefabs/InGameEditorUI", () => Make("InGameEditorUI", typeof(InGameEditorUI)));
		Register("FrontEndPrefabs/UI_Scrollbar_IPAD", () => Make("UI_Scrollbar_IPAD", typeof(MeshRenderer)));
	}
}
