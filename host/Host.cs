// The host's part, which Unity played for the game: the first scene, the prefab registry, the frame loop and the
// touch screen, driven by commands (one a line) from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class GameHost {
	/// <summary>Builds the first scene for a launch mode: game, bleed, screentest or loading.</summary>
	public static void Boot(string mode, int width = 480, int height = 320) {
		Scene.Reset();
		Screen.width = width; Screen.height = height;
		Prefabs.RegisterAll();
		if (mode == "loading") {
			Scene.RegisterScene("BLEEDScene", () => FirstScene(LaunchModeEnum.LaunchMode_BLEED));
			GameObject loading = new GameObject("LoadingScreen");
			LoadingScreen screen = (LoadingScreen)loading.AddComponent(typeof(LoadingScreen));
			Prefabs.Fill(screen);
			return;
		}
		LaunchModeEnum launchMode;
		switch (mode) {
			case "bleed": launchMode = LaunchModeEnum.LaunchMode_BLEED; break;
			case "screentest": launchMode = LaunchModeEnum.LaunchMode_ScreenTest; break;
			case "game": launchMode = LaunchModeEnum.LaunchMode_Game; break;
			default: throw new ArgumentException("unknown mode " + mode + " (game, bleed, screentest, loading)");
		}
		FirstScene(launchMode);
	}

	static void FirstScene(LaunchModeEnum launchMode) {
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent(typeof(Camera));
		cam.AddComponent(typeof(AudioListener));
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject music = new GameObject("MusicPlayer");
		music.AddComponent(typeof(AudioSource));
		Prefabs.Fill(music.AddComponent(typeof(MusicPlayer)));
		GameObject launcher = new GameObject("GameLauncher");
		((GameLauncher)launcher.AddComponent(typeof(GameLauncher))).launchMode = launchMode;
	}

	public static void Frames(int n) { for (int i = 0; i < n && !Application.QuitRequested; i++) Scene.Frame(); }

	// GUI coordinates have their origin top left; the screen's is bottom left.
	static Vector2 ToScreen(float x, float y) { return new Vector2(x, Screen.height - y); }

	public static void Tap(float x, float y) {
		Input.FeedMouseMove(ToScreen(x, y));
		Input.FeedButton(0, true);
		Frames(1);
		Input.FeedButton(0, false);
		Frames(1);
	}

	/// <summary>Taps the centre of the element drawn last frame whose text or texture name is the name.</summary>
	public static bool Tap(string name) {
		GUIElement e = GUI.LastFrame.LastOrDefault(x => x.text == name);
		if (e == null) return false;
		Tap(e.rect.x + e.rect.width / 2, e.rect.y + e.rect.height / 2);
		return true;
	}

	public static void Drag(float x1, float y1, float x2, float y2, int frames = 10, int button = 0) {
		Input.FeedMouseMove(ToScreen(x1, y1));
		Input.FeedAxis("Mouse X", 0); Input.FeedAxis("Mouse Y", 0); // the pointer was already there
		Input.FeedButton(button, true);
		Frames(1);
		for (int i = 1; i <= frames; i++) {
			Input.FeedMouseMove(ToScreen(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames));
			Frames(1);
		}
		Input.FeedButton(button, false);
		Frames(1);
	}

	/// <summary>Presses and releases a key; with "down" or "up" only holds it down or lets it go.</summary>
	public static void Key(KeyCode key, string hold = null) {
		if (hold != "up") { Input.FeedKey(key, true); Frames(1); }
		if (hold != "down") { Input.FeedKey(key, false); Frames(1); }
	}

	/// <summary>Where each active object of that name is: its local position, z rotation and local scale, and its renderer's colour.</summary>
	public static string ObjectText(string name) {
		return string.Join(Environment.NewLine, Scene.Objects.Where(g => g.name == name && g.active).Select(g => string.Format(CultureInfo.InvariantCulture,
			"{0} at ({1:0.00}, {2:0.00}, {3:0.00}) rotation {4:0.0} scale ({5:0.00}, {6:0.00}, {7:0.00})", name, g.transform.localPosition.x,
			g.transform.localPosition.y, g.transform.localPosition.z, g.transform.localEulerAngles.z, g.transform.localScale.x, g.transform.localScale.y, g.transform.localScale.z)
			+ (g.renderer && g.renderer.sharedMaterial ? string.Format(CultureInfo.InvariantCulture, " color ({0:0.00}, {1:0.00}, {2:0.00})",
			g.renderer.sharedMaterial.color.r, g.renderer.sharedMaterial.color.g, g.renderer.sharedMaterial.color.b) : "")));
	}

	public static void Type(string text) { Input.FeedText(text); Frames(1); }

	public static void Wheel(float d) { Input.FeedAxis("Mouse ScrollWheel", d); Frames(1); }

	public static string ScreenText() {
		return string.Join(Environment.NewLine, GUI.LastFrame.Select(e => e.ToString()));
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command line; false once the program should stop.</summary>
	public static bool Command(string line) {
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0]) {
			case "frames": Frames(int.Parse(w[1])); break;
			case "tap":
				float x;
				if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) Tap(x, F(w[2]));
				else if (!Tap(string.Join(" ", w.Skip(1)))) Console.WriteLine("nothing named " + string.Join(" ", w.Skip(1)) + " on screen");
				break;
			case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Length > 5 ? int.Parse(w[5]) : 10, w.Length > 6 ? int.Parse(w[6]) : 0); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w.Length > 2 ? w[2] : null); break;
			case "object": Console.WriteLine(ObjectText(string.Join(" ", w.Skip(1)))); break;
			case "type": Type(line.Trim().Substring(5)); break;
			case "wheel": Wheel(F(w[1])); break;
			case "alert":
				if (w[1] == "cancel") EtceteraAndroidManager.HostAlertCancel(); else EtceteraAndroidManager.HostAlertButton(string.Join(" ", w.Skip(1)));
				Frames(1);
				break;
			case "match": GameCenterMultiplayerManager.HostFoundMatch(); Frames(1); break;
			case "peer": GameCenterMultiplayerManager.HostPeerMessage("FrontEnd", w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : ""); Frames(1); break;
			case "screen": Console.WriteLine(ScreenText()); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
		return !Application.QuitRequested;
	}
}

public static class Program {
	public static int Main(string[] args) {
		string mode = args.FirstOrDefault(a => !a.StartsWith("--")) ?? "game";
		int width = 480, height = 320;
		int size = Array.IndexOf(args, "--size");
		if (size >= 0 && size + 1 < args.Length) {
			string[] wh = args[size + 1].Split('x');
			width = int.Parse(wh[0]); height = int.Parse(wh[1]);
		}
		GameHost.Boot(mode, width, height);
		GameHost.Frames(2);
		string line;
		while ((line = Console.In.ReadLine()) != null)
			if (!GameHost.Command(line)) break;
		return 0;
	}
}
