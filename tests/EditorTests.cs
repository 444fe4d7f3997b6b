using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class EditorTests : IDisposable
{
	static int Count(string text, string part) { return text.Split(part).Length - 1; }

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
	public void ParametersAreSetAndReadByNameWhateverTheCase()
	{
		GameObject g = new GameObject("Boundary_Camera");
		((BLEEDParameters)g.AddComponent(typeof(BLEEDParameters))).BLEEDParameterList = new[] { new BLEEDParam { name = "Sky_R", value = 10 }, new BLEEDParam { name = "Title" } };
		BLEEDParameters.SetValueByName(g, "sky_r", 128);
		BLEEDParameters.SetStringValueByName(g, "TITLE", "Dusk");
		BLEEDParameters.SetValueByName(g, "Missing", 5);
		Assert.Equal(128f, BLEEDParameters.GetValueByName(g, "SKY_R"));
		Assert.Equal("Dusk", BLEEDParameters.GetStringValueByName(g, "title"));
		Assert.Equal(0f, BLEEDParameters.GetValueByName(g, "Missing"));
		Assert.Equal(2, BLEEDParameters.GetParameters(g).Length);
		Assert.Equal("", BLEEDParameters.GetStringValueByName(null, "Title"));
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
