using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;
using static Play;

public class EditorTests : IDisposable
{

	[Fact]
	public void LoadingScreenShowsItsTextureUntilTheEditorSceneIsLoaded()
	{
		using (var play = new Play())
		{
			string output = play.Run("loading", "frames 12", "screen", "frames 5", "screen");
			Assert.Equal(1, Count(output, "Texture \"loadingScreenTexture\" (0, 0, 480, 320)"));
			Assert.Contains("Button \"File\"", output.Substring(output.IndexOf("loadingScreenTexture")));
		}
	}

	[Fact]
	public void StartScreenTitleSlidesAndGrowsInAndTheStingPlays()
	{
		using (var play = new Play())
		{
			string output = play.Run("game", "frames 20", "object StartScreen_Title", "frames 80", "object StartScreen_Title");
			Assert.Contains("StartScreen_Title at (-15.00, 1.00, 0.00) rotation 0.0 scale (0.00, 0.00, 1.00)", output);
			Assert.Contains("StartScreen_Title at (0.00, 1.00, 0.00) rotation 0.0 scale (4.00, 2.00, 1.00)", output);
			Assert.Contains("[sound] introSting", output);
		}
	}

	// With the touch editor bought and the second world open: title, one player, the second world, its custom levels, slot 1.
	static string[] ToTouchEditor(Play play, params string[] commands)
	{
		play.SetPref("World2Locked", "0");
		play.SetPref("EditorUnlocked", "1");
		return ToMainMenu.Concat(new[] { "tap DP_ui_numplayers1", "frames 5", "drag 300 150 100 150 5", "frames 20",
			"tap DP_ui_location_backyard", "frames 5", "tap levelEditButtonTexture", "frames 5", "tap 93 77", "frames 10" }).Concat(commands).ToArray();
	}

	static string SavedLevel(Play play, string name) { return File.ReadAllText(Path.Combine(play.DataDir, "DP/UserData/LevelData", name + ".xml")); }

	// Saves the first custom slot of the second world, changed by edit, as the player's own level.
	static void SaveLevel(Play play, Func<string, string> edit)
	{
		string layout = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/RuntimeAssets/LevelData/BackyardCustom1.xml"));
		Directory.CreateDirectory(Path.Combine(play.DataDir, "DP/UserData/LevelData"));
		File.WriteAllText(Path.Combine(play.DataDir, "DP/UserData/LevelData/BackyardCustom1.xml"), edit(layout));
	}

	[Fact]
	public void TouchEditorPlacesFromTheTrayMovesSavesOnQuitAndPlaysTheLevel()
	{
		using (var play = new Play())
		{
			// The tray (along the top) offers baskets, then characters, then the other objects; a drag out of it places its first item.
			// A drag out of the tray from past its last item places nothing and leaves the selected barrier where it is.
			string output = play.Run("game", ToTouchEditor(play, "drag 96 30 200 150", "frames 5", "tap playButtonTexture", "frames 5", "drag 96 30 350 150", "frames 5", "object Basket",
				"drag 96 30 300 220", "frames 5", "drag 300 220 150 200", "frames 5", "drag 400 30 250 250", "frames 5", "tap quitButtonTexture", "frames 5", "tap 93 77", "frames 10",
				"tap playButtonTexture", "frames 50", "object Character_Ellis(Clone)"));
			string level = SavedLevel(play, "BackyardCustom1");
			Assert.Contains("<name>Basket</name><pos><x>-1.3333335</x><y>-1.1333333</y>", level);
			Assert.Contains("<name>InGameEditor_SpawnCharacter_Ellis</name><pos><x>3.666667</x><y>-1.1333333</y>", level);
			Assert.Contains("<name>Barrier</name><pos><x>-3</x><y>-2.8000002</y>", level);
			// Placing the character deselects the basket, which gets its own colour back.
			Assert.Contains("Basket at (-1.33, -1.13, -0.00) rotation 0.0 scale (1.00, 1.00, 1.00) color (1.00, 1.00, 1.00)", output);
			// Play with only the basket placed asks for a character and stays in the editor, where the character is placed next.
			int popUp = output.IndexOf("[web view] pop-up: place a character before playing the level");
			Assert.True(popUp >= 0 && output.IndexOf("Switching frontEndState", popUp) > output.IndexOf("PlacingStackableObject:InGameEditor_SpawnCharacter_Ellis"));
			Assert.Contains("Switching frontEndState toCustomShot", output);
			Assert.Contains("Launching levelBackyardCustom1", output);
			Assert.Contains("Character_Ellis(Clone) at (3.67, -1.13, 0.10)", output);
		}
	}

	[Fact]
	public void AHighScoreOnTheWorldsLastSlotIsPosted()
	{
		using (var play = new Play())
		{
			Directory.CreateDirectory(Path.Combine(play.DataDir, "DP/UserData/LevelData"));
			File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources/RuntimeAssets/LevelData/Level1.xml"), Path.Combine(play.DataDir, "DP/UserData/LevelData/BackyardCustom15.xml"));
			// Back out of slot 1 to slot 15 (bottom right), which holds the first level's layout: play it and score.
			string output = play.Run("game", ToTouchEditor(play, "tap quitButtonTexture", "frames 5", "tap 389 211", "frames 10", "tap playButtonTexture", "frames 50",
				"tap continueButtonTexture", "frames 5", Shot, "frames 300"));
			Assert.Contains("[game center] score 1150 on DP_Backyard_Level_18", output);
		}
	}

	[Fact]
	public void TouchEditorCountsTheLoadedItemsAgainstNumAllowedAndTheTrashFreesOne()
	{
		using (var play = new Play())
		{
			// A saved level with its basket, a spawn and the five bonus triggers allowed, all at the centre.
			string items = string.Concat(new[] { "Basket", "InGameEditor_SpawnCharacter_Rowan" }.Concat(Enumerable.Repeat("BonusTrigger", 5))
				.Select(n => "<PlacedPrefabData><name>" + n + "</name><pos><x>" + (n == "BonusTrigger" ? 0 : n == "Basket" ? -5 : 5) + "</x></pos><rotation><w>1</w></rotation></PlacedPrefabData>"));
			SaveLevel(play, layout => layout.Replace("</_layout>", items + "</_layout>"));
			// The tray's second item is the bonus trigger: refused at five; one dragged into the trash; then one placed and dragged
			// past the right edge, where it stops at the edge.
			string output = play.Run("game", ToTouchEditor(play, "drag 192 30 240 200", "frames 5", "drag 240 116 450 250", "frames 5", "drag 192 30 300 200", "frames 5",
				"drag 300 200 479 200", "frames 5", "tap quitButtonTexture", "frames 5"));
			string level = SavedLevel(play, "BackyardCustom1");
			Assert.Contains("ShadingObject:BonusTrigger", output);
			Assert.Equal(5, Count(level, "<name>BonusTrigger</name>"));
			Assert.Equal(4, Count(level, "<name>BonusTrigger</name><pos><x>0</x><y>0</y>"));
			Assert.Contains("<name>BonusTrigger</name><pos><x>7.5</x>", level);
		}
	}

	[Fact]
	public void TouchEditorViewStaysWhereItOpensInALevelTallerThanTheScreen()
	{
		using (var play = new Play())
		{
			// The camera's boundary made 40 high: the view opens at y -7, well inside it, and stays there.
			SaveLevel(play, layout => layout.Replace("<y>10.6</y>", "<y>40</y>"));
			string output = play.Run("game", ToTouchEditor(play, "frames 20", "object Main Camera"));
			Assert.Contains("Main Camera at (0.00, -7.00, -10000.00)", output);
		}
	}

	[Fact]
	public void DesktopEditorTestPlaysAPlacedLayoutWithRetryAndCheatThenEditsAgain()
	{
		using (var play = new Play())
		{
			// The palette runs in name order: Basket is the 7th, Boundary_Camera the 10th, Boundary_Level the 11th, the first spawn the 23rd.
			Func<int, string[]> next = n => Enumerable.Repeat(new[] { "tap Next >>", "frames 1" }, n).SelectMany(c => c).Append("frames 1").ToArray();
			string[] scale = { "tap 1 , 1", "tap 415 210", "type 6", "tap 445 210", "type 0", "key Return" }; // 1 becomes 16, and 1 becomes 10
			string[] commands = next(6).Append("drag 80 220 140 200").Concat(next(3)).Append("drag 80 220 240 160").Concat(scale)
				.Concat(next(1)).Append("drag 80 238 240 160").Concat(scale).Concat(next(12)).Concat(new[] { "drag 80 220 360 180", "frames 2",
				"tap Play", "frames 50", "screen", "drag 451 203 475 210", "frames 10", "tap 420 80", "frames 2", "object BasketBall",
				"drag 451 203 475 210", "frames 10", "tap Cheat", "frames 2", "screen", "tap 420 80", "frames 2", "tap Edit", "frames 3", "screen", "object Basket" }).ToArray();
			string output = play.Run("bleed", commands);
			Assert.Contains("Button \"Retry\" (370, 70, 100, 20)", output);
			Assert.Contains("TEST RETRY!", output);
			// Retry after Cheat turns the ball, and its arrows, back on.
			Assert.DoesNotContain("Exception", output);
			Assert.Contains("BasketBall at (0.03, -8.09, 0.00)", output); // back in the hand, where it started
			Assert.Contains("Label \"Total:1000\"", output);
			Assert.Contains("Button \"File\"", output.Substring(output.LastIndexOf("Total:1000")));
			Assert.Contains("Basket at (-13.25, -9.50, 0.00)", output);
		}
	}

	[Fact]
	public void DesktopEditorCtrlZAndCtrlYUndoAndRedoOneStepAPress()
	{
		using (var play = new Play())
		{
			// The basket (the palette's 7th) placed, then moved twice; each press undoes or redoes one move.
			string[] undo = { "key LeftControl down", "key Z", "key LeftControl up", "object Basket" }, redo = { "key LeftControl down", "key Y", "key LeftControl up", "object Basket" };
			string[] commands = Enumerable.Repeat(new[] { "tap Next >>", "frames 1" }, 6).SelectMany(c => c).Concat(new[] { "frames 1", "drag 80 220 140 200",
				"frames 2", "drag 140 200 200 200", "frames 2", "drag 200 200 260 200", "frames 2" }).Concat(undo).Concat(undo).Concat(redo).ToArray();
			// The palette's preview basket stands at z -9910.
			string[] placed = play.Run("bleed", commands).Split(Environment.NewLine).Where(l => l.StartsWith("Basket at") && !l.Contains("-9910")).ToArray();
			Assert.Equal(new[] { "(-9.50,", "(-13.25,", "(-9.50," }, placed.Select(l => l.Split(' ')[2]));
		}
	}

	// In-process rules: the editor's static state is reset around each test.
	public EditorTests() { Scene.Reset(); BLEEDUndo.Init(); BLEEDLevelSaveLoad._PlacedObjects = new Array(); }
	public void Dispose() { BLEEDUndo.Init(); BLEEDLevelSaveLoad._PlacedObjects = new Array(); BLEEDUI.selectedObject = null; Scene.Reset(); }

	[Fact]
	public void UndoAndRedoAMoveAndADelete()
	{
		GameObject box = new GameObject("Box");
		BLEEDLevelSaveLoad._PlacedObjects.Push(box);
		box.transform.position = new Vector3(3, 4, 0);
		BLEEDUndo.AddUndoBlock(new BLEEDUndoBlock { type = UNDOTYPE.POSITION, obj = box, oldData = new Vector3Object(Vector3.zero), newData = new Vector3Object(box.transform.position) });
		BLEEDLevelSaveLoad.DeleteObject(box);
		Assert.False(box.active);
		Assert.Equal(0, BLEEDLevelSaveLoad._PlacedObjects.length);

		BLEEDUndo.Undo();
		Assert.True(box.active);
		Assert.Equal(1, BLEEDLevelSaveLoad._PlacedObjects.length);
		BLEEDUndo.Undo();
		Assert.Equal(Vector3.zero, box.transform.position);
		Assert.False(BLEEDUndo.IsUndo());

		BLEEDUndo.Redo();
		Assert.Equal(new Vector3(3, 4, 0), box.transform.position);
		BLEEDUndo.Redo();
		Assert.False(box.active);
		Assert.Equal(0, BLEEDLevelSaveLoad._PlacedObjects.length);
		Assert.False(BLEEDUndo.IsRedo());
	}

	[Fact]
	public void ALayoutSavedByTheEditorLoadsBackWithItsParameters()
	{
		Resources.Register("GamePrefabs/Crate", Scene.Prefab(() => {
			GameObject g = new GameObject("Crate");
			((BLEEDParameters)g.AddComponent(typeof(BLEEDParameters))).BLEEDParameterList = new[] { new BLEEDParam { name = "Bounce", value = 0.5f } };
			return g;
		}));
		string dir = Path.Combine(Path.GetTempPath(), "layout-" + Guid.NewGuid().ToString("N")) + "/";
		Directory.CreateDirectory(dir);
		GameObject crate = BLEEDLevelSaveLoad.CloneObject("Crate", new Vector3(2, 3, 0), Quaternion.Euler(0, 0, 45));
		BLEEDParameters.SetValueByName(crate, "Bounce", 0.9f);
		BLEEDParameters.GetParameters(crate)[0].stringValue = "soft";
		BLEEDLevelSaveLoad.LevelSave("Mine", dir);
		BLEEDLevelSaveLoad.DeleteAllPlacedObjects();
		bool loaded = BLEEDLevelSaveLoad.LevelLoad("Mine", dir);
		Directory.Delete(dir, true);

		Assert.True(loaded);
		GameObject back = (GameObject)BLEEDLevelSaveLoad._PlacedObjects[0];
		Assert.NotSame(crate, back);
		Assert.Equal(new Vector3(2, 3, 0), back.transform.position);
		Assert.Equal(45f, back.transform.eulerAngles.z, 3);
		Assert.Equal(0.9f, BLEEDParameters.GetValueByName(back, "bounce"));
		Assert.Equal("soft", BLEEDParameters.GetStringValueByName(back, "Bounce"));
		Assert.Equal(0.5f, BLEEDParameters.GetValueByName((GameObject)Resources.Load("GamePrefabs/Crate"), "Bounce"));
	}
}
