// Stand-in for the Unity engine's runtime services: Time, Application, Screen, Debug, PlayerPrefs, Resources and Input.
// Time is simulated (a fixed step a frame); Input is fed by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		const float frameStep = 0.02f;
		static float fixedAccumulator, fixedClock, frameDelta, real;
		internal static bool inFixedStep;
		public static float time { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float fixedTime { get { return fixedClock; } }
		public static float realtimeSinceStartup { get { return real; } }
		public static int frameCount { get { return Scene.frameCount; } }

		internal static void Reset() { time = fixedAccumulator = fixedClock = frameDelta = real = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
		internal static void BeginFrame() {
			frameDelta = frameStep * timeScale;
			time += frameDelta;
			real += frameStep;
			fixedAccumulator += frameDelta;
		}
		internal static bool NextFixedStep() {
			if (timeScale <= 0 || fixedAccumulator < fixedDeltaTime - 1e-6f) return false;
			fixedAccumulator -= fixedDeltaTime;
			fixedClock += fixedDeltaTime;
			return true;
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android = 11 }

	public static class Application {
		internal static bool quitRequested;
		/// <summary>
		/// Always Android in this stub, whatever the host runs on; Unity reports the platform the
		/// player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>The app's install folder: the program's own folder plus "Data", as the player has it.</summary>
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data").Replace('\\', '/'); } }
		/// <summary>GAME_DATA_DIR names the writable folder; by default a folder in the user's home.</summary>
		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				Directory.CreateDirectory(dir);
				return dir.Replace('\\', '/');
			}
		}
		public static bool QuitRequested { get { return quitRequested; } }
		/// <summary>
		/// This stub only logs and raises the flag behind QuitRequested, and the host has to act on
		/// it; Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { Debug.Log("[app] quit"); quitRequested = true; }
		/// <summary>
		/// This stub only prints the address; Unity opens it in the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) {
			AsyncOperation op = new AsyncOperation();
			PluginQueue.Later(() => {
				if (!Scene.LoadScene(levelName)) Debug.LogError("Level '" + levelName + "' is not in the build");
				op.isDone = true;
			});
			return op;
		}
	}

	public struct Resolution { public int width, height; }

	public class Screen {
		/// <summary>
		/// The size stays at these values unless code assigns them; Unity's Screen.width and height
		/// report the real window size.
		/// </summary>
		public static int width = 480, height = 320;
		public static bool fullScreen = true;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class Debug {
		public static Action<string> sink = Console.WriteLine;
		public static void Log(object message) { sink("" + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { sink("Error: " + message); }
		/// <summary>
		/// Empty in this stub; Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Kept in the file "prefs" under Application.persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs"); } }
		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
						}
				}
				return values;
			}
		}
		internal static void Reset() { values = null; }
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void Save() {
			File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; int i; return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
		/// <summary>
		/// The bytes are the UTF-8 encoding of text, so a binary file read as text does not give
		/// back its original bytes; Unity's bytes are the raw file contents.
		/// </summary>
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	/// <summary>Prefabs that the host registers by path, and the files under the program's Resources folder.</summary>
	public static class Resources {
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static void Register(string path, Object asset) { registered[path] = asset; }
		internal static void Reset() { loaded.Clear(); }

		public static Object Load(string path) {
			Object o;
			if (registered.TryGetValue(path, out o) || loaded.TryGetValue(path, out o)) return o;
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			if (!Directory.Exists(dir)) return null;
			string file = File.Exists(Path.Combine(Root, path)) ? Path.Combine(Root, path) : Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
			if (file == null) return null;
			o = FromFile(file);
			o.name = Path.GetFileName(path);
			loaded[path] = o;
			return o;
		}
		public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }

		static Object FromFile(string file) {
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				case ".png": case ".jpg": case ".psd": case ".tga": return Texture2D.FromFile(file);
				case ".wav": case ".ogg": case ".mp3": case ".aif": return new AudioClip();
				case ".mat": return new Material((Shader)null);
				default: return new TextAsset { text = File.ReadAllText(file) };
			}
		}

		public static Object[] LoadAll(string path) {
			List<Object> all = registered.Where(kv => kv.Key.StartsWith(path + "/")).OrderBy(kv => kv.Key).Select(kv => kv.Value).ToList();
			string dir = Path.Combine(Root, path);
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir).OrderBy(f => f))
					all.Add(Load(path + "/" + Path.GetFileNameWithoutExtension(f)));
			return all.ToArray();
		}
		public static Object[] LoadAll(string path, Type type) { return LoadAll(path).Where(type.IsInstanceOfType).ToArray(); }
		/// <summary>
		/// This stub frees nothing and is done at once; Unity unloads unused assets asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Delete = 127,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	/// <summary>Mouse, keys and one-finger touches, as the host feeds them frame by frame.</summary>
	public static class Input {
		static Vector3 mouse;
		static bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];
		public static string inputString = "";
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;

		internal static void Reset() {
			mouse = Vector3.zero; buttons = new bool[3]; buttonsDown = new bool[3]; buttonsUp = new bool[3];
			keys.Clear(); keysDown.Clear(); keysUp.Clear(); axes.Clear(); touchList = new Touch[0]; inputString = "";
		}
		internal static void EndFrame() {
			buttonsDown = new bool[3]; buttonsUp = new bool[3];
			keysDown.Clear(); keysUp.Clear(); axes.Clear(); inputString = "";
			touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToArray();
		}

		// The host's feed, in screen pixels (origin bottom left).
		public static void FeedMouseMove(Vector2 position) {
			Vector2 delta = (Vector2)position - (Vector2)mouse;
			axes["Mouse X"] = delta.x * 0.1f; axes["Mouse Y"] = delta.y * 0.1f;
			mouse = position;
			if (touchList.Length > 0) touchList[0] = new Touch { position = position, phase = TouchPhase.Moved };
		}
		public static void FeedButton(int button, bool down) {
			if (buttons[button] == down) return;
			buttons[button] = down;
			if (down) buttonsDown[button] = true; else buttonsUp[button] = true;
			if (button == 0)
				touchList = new[] { new Touch { position = mouse, phase = down ? TouchPhase.Began : TouchPhase.Ended } };
		}
		public static void FeedKey(KeyCode key, bool down) {
			if (down) { keys.Add(key); keysDown.Add(key); } else { keys.Remove(key); keysUp.Add(key); }
		}
		public static void FeedAxis(string axis, float value) { axes[axis] = value; }
		public static void FeedText(string text) { inputString += text; }

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }
		// The mouse buttons are keys too (Mouse0..Mouse2, "mouse 0").
		public static bool GetKey(KeyCode key) { return key >= KeyCode.Mouse0 ? buttons[key - KeyCode.Mouse0] : keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return key >= KeyCode.Mouse0 ? buttonsDown[key - KeyCode.Mouse0] : keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return key >= KeyCode.Mouse0 ? buttonsUp[key - KeyCode.Mouse0] : keysUp.Contains(key); }
		public static bool GetKey(string key) { return GetKey(KeyByName(key)); }
		public static bool GetKeyDown(string key) { return GetKeyDown(KeyByName(key)); }
		public static bool GetKeyUp(string key) { return GetKeyUp(KeyByName(key)); }
		static KeyCode KeyByName(string name) {
			KeyCode k;
			string[] words = name.Split(' ');
			if (words.Length == 2) name = words[0] + words[1];
			// An unknown key name gives KeyCode.None here, so GetKey("...") just returns false;
			// Unity throws an ArgumentException for a key name it does not know.
			return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
		}
		internal static int keysDownCount { get { return keysDown.Count; } }
		public static bool anyKey { get { return keys.Count > 0 || buttons.Any(b => b); } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Any(b => b); } }
		/// <summary>
		/// An axis that was not fed this frame reads 0, including names that were never defined;
		/// Unity throws an ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axis) { float v; return axes.TryGetValue(axis, out v) ? v : 0f; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
	}
}
