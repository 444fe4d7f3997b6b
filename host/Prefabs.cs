// The prefabs that the game loads by path (Unity kept them as assets beside the scripts), built in code with the
// components the scripts look up and the inspector values they need. Art, clips and materials are blank
// placeholders named after their field.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Prefabs {
	// Inspector array lengths: the counts of worlds, characters, balls, store items, font glyphs and pages.
	static readonly Dictionary<string, int> lengths = new Dictionary<string, int> {
		{ "charButtonTextureArray", 7 }, { "charButtonLockedTextureArray", 7 },
		{ "ballButtonTextureArray", 7 }, { "ballButtonLockedTextureArray", 7 },
		{ "worldButtonTextureArray", 7 }, { "lockedWorldButtonTextureArray", 7 },
		{ "helpScreenTextureArray", 6 }, { "characterAndBallHelpScreenTextureArray", 6 },
		{ "storeDescriptionTextureArray", 4 },
		{ "fontTextureArray", 22 }, { "fontTextureArray2", 22 },
		{ "randomSuccessClips", 3 }, { "randomFailClips", 3 },
		{ "worldClips", 7 }, { "breadcrumbMaterialArray", 3 }, { "randomClips", 1 },
	};
	// Arrays whose entries the game loads itself, page by page.
	static readonly HashSet<string> loadedByGame = new HashSet<string> { "helpScreenTextureArray", "characterAndBallHelpScreenTextureArray" };

	static object Placeholder(Type type, string name) {
		if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(1, 1) { name = name };
		if (type == typeof(AudioClip)) return new AudioClip { name = name, length = 1 };
		if (type == typeof(Material)) return new Material(Shader.Find("Diffuse")) { name = name };
		if (type == typeof(GUIStyle)) return new GUIStyle { name = name };
		return null;
	}

	/// <summary>Gives every unset art, clip, material and style field of a component its placeholder.</summary>
	public static Component Fill(Component c) {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			Type t = f.FieldType;
			if (t.IsArray && Placeholder(t.GetElementType(), "") != null) {
				System.Array a = (System.Array)f.GetValue(c);
				int n;
				if (a != null && a.Length > 0 || !lengths.TryGetValue(f.Name, out n)) continue;
				a = System.Array.CreateInstance(t.GetElementType(), n);
				if (!loadedByGame.Contains(f.Name))
					for (int i = 0; i < n; i++) a.SetValue(Placeholder(t.GetElementType(), f.Name + i), i);
				f.SetValue(c, a);
			} else if (f.GetValue(c) == null || f.GetValue(c) is Object && !(Object)f.GetValue(c)) {
				object p = Placeholder(t, f.Name);
				if (p != null) f.SetValue(c, p);
			}
		}
		return c;
	}

	static GameObject Make(string name, params Type[] components) {
		GameObject g = new GameObject(name);
		foreach (Type t in components) Fill(g.AddComponent(t));
		return g;
	}

	static void Register(string path, Func<GameObject> build) { Resources.Register(path, Scene.Prefab(build)); }

	public static void RegisterAll() {
		RegisterGame();
		RegisterBleed();
		// The front end sits on a child named FrontEnd, the name that the game's scripts find it by.
		Register("FrontEndPrefabs/FrontEnd", () => {
			GameObject root = Make("FrontEnd");
			Make("FrontEnd", typeof(AudioSource), typeof(FrontEnd), typeof(VCRManager)).transform.parent = root.transform;
			return root;
		});
		Register("FrontEndPrefabs/FrontEndGameCenterManager", () => Make("FrontEndGameCenterManager", typeof(GameCenterManager)));
		Register("FrontEndPrefabs/FrontEndGameCenterMultiplayerManager", () => Make("FrontEndGameCenterMultiplayerManager", typeof(GameCenterMultiplayerManager)));
		Register("ScreenTest", () => Make("ScreenTest", typeof(ScreenTestScript)));
		Register("GamePrefabs/StartScreen", () => {
			GameObject root = Make("StartScreen", typeof(AudioSource), typeof(IntroAudio));
			// The title slides in from the left and grows to its 4 x 2 size, half a second in.
			GameObject title = Make("StartScreen_Title", typeof(IntroScreenElement));
			title.transform.parent = root.transform;
			title.transform.localScale = new Vector3(4, 2, 1);
			IntroScreenElement intro = (IntroScreenElement)title.GetComponent(typeof(IntroScreenElement));
			intro.finalYPosition = 1;
			intro.timeActivated = 0.5f;
			intro.introDirectionChooser = IntroDirectionEnum.FromLeft;
			intro.scaleUp = true;
			return root;
		});
	}
}
