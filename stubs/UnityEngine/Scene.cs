// Stand-in for the Unity engine's player loop: the live objects, the lifecycle messages in Unity's order,
// coroutines, Instantiate and Destroy, SendMessage; the host calls Frame() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Scene {
		static List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<Component> awoken = new HashSet<Component>();
		static HashSet<Component> started = new HashSet<Component>();
		static List<Component> toStart = new List<Component>(); // woken, in the order they woke: Start runs in that order
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>While true, new GameObjects are prefabs: kept out of the scene and not woken.</summary>
		public static bool buildingPrefab;
		public static int frameCount;

		/// <summary>Clears every object, timer and preference cache, for a fresh start.</summary>
		public static void Reset() {
			objects.Clear(); doomed.Clear(); coroutines.Clear(); awoken.Clear(); started.Clear(); toStart.Clear(); scenes.Clear();
			frameCount = 0;
			Time.Reset(); Input.Reset(); GUI.Reset(); PlayerPrefs.Reset(); Resources.Reset(); Physics.Reset();
			Application.quitRequested = false;
		}

		/// <summary>Builds a prefab: the objects that build creates stay out of the scene.</summary>
		public static GameObject Prefab(Func<GameObject> build) {
			bool was = buildingPrefab;
			buildingPrefab = true;
			try { return build(); } finally { buildingPrefab = was; }
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		internal static bool LoadScene(string name) {
			Action build;
			if (!scenes.TryGetValue(name, out build)) return false;
			build();
			return true;
		}

		internal static void Register(GameObject g) { objects.Add(g); }
		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToArray(); }
		public static IEnumerable<GameObject> Objects { get { return Live(); } }

		internal static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			return null;
		}

		internal static MethodInfo Method(Type type, string name, int args) {
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(all | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && (args < 0 || x.GetParameters().Length == args));
				methods[key] = m;
			}
			return m;
		}

		static object Call(Component c, string name) {
			MethodInfo m = Method(c.GetType(), name, 0);
			if (m == null) return null;
			object r = Invoke(m, c, null);
			if (r is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
			return r;
		}

		// As in Unity, an exception in a script's message is logged and the frame goes on.
		static object Invoke(MethodInfo m, object target, object[] args) {
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static bool Send(GameObject g, string name, object value) {
			bool received = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToArray()) {
				MethodInfo m = Method(b.GetType(), name, 1) ?? Method(b.GetType(), name, 0);
				if (m == null) continue;
				received = true;
				object r = Invoke(m, b, m.GetParameters().Length == 1 ? new object[] { value } : null);
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
			}
			return received;
		}

		static bool Live(Component c) {
			return !c.destroyed && !c.gameObject.destroyed && c.gameObject.active && (!(c is Behaviour) || ((Behaviour)c).enabled);
		}

		internal static void Added(Component c) {
			if (!c.gameObject.active || !(c is MonoBehaviour)) return;
			Wake(c);
			if (((Behaviour)c).enabled && !c.destroyed) Call(c, "OnEnable");
		}

		static void Wake(Component c) {
			if (awoken.Add(c)) { toStart.Add(c); Call(c, "Awake"); }
		}

		internal static void Activate(Behaviour b, bool on) {
			if (!(b is MonoBehaviour)) return;
			if (on) { Wake(b); if (Live(b)) Call(b, "OnEnable"); }
			else if (awoken.Contains(b)) Call(b, "OnDisable");
		}

		/// <summary>Copies a GameObject (or a component's GameObject) with its children, components and their fields.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool was = buildingPrefab;
			buildingPrefab = true;
			GameObject copy;
			try { copy = CopyTree(source, null, map); } finally { buildingPrefab = was; }
			foreach (Component c in map.Values.OfType<Component>().ToArray()) Remap(c, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (Transform t in copy.transform.Tree()) {
				t.gameObject.prefab = false;
				Register(t.gameObject);
			}
			foreach (Transform t in copy.transform.Tree())
				foreach (Component c in t.gameObject.components.ToArray()) Added(c);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject g = new GameObject(source.name);
			map[source] = g;
			g.tag = source.tag;
			g.active = source.active;
			g.components.Clear();
			foreach (Component c in source.components) {
				Component k = (Component)Copy(c);
				k.gameObject = g;
				g.components.Add(k);
				map[c] = k;
			}
			Transform t = g.transform;
			t.DetachCopy();
			t.SetParentLocal(parent);
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
			return g;
		}

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object Copy(object o) { return memberwise.Invoke(o, null); }

		static IEnumerable<FieldInfo> Fields(Type type) {
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		// As Unity copies a component: a fresh instance's values for what it does not serialize, a deep copy of
		// serialized classes and arrays, and references into the copied tree pointed at their copies.
		static void Remap(Component c, Dictionary<object, object> map) {
			c.Renumber();
			Component fresh = null;
			foreach (FieldInfo f in Fields(c.GetType())) {
				if (f.DeclaringType.Assembly == typeof(Object).Assembly) f.SetValue(c, CopyValue(f.GetValue(c), map, false));
				else if (!f.IsStatic && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serialized(f.FieldType))
					f.SetValue(c, CopyValue(f.GetValue(c), map, true));
				else f.SetValue(c, f.GetValue(fresh = fresh ?? (Component)Activator.CreateInstance(c.GetType())));
			}
		}

		static bool Serialized(Type t) {
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serialized(t.GetElementType());
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.Assembly == typeof(Object).Assembly) return t.Namespace == "UnityEngine";
			// Types from the core library, List<T> among them, count as not serialized here, so a
			// public List field on a cloned script takes a fresh instance's value; Unity
			// serializes List<T> of serializable items and copies it on Instantiate.
			return t.IsSerializable && !t.IsAbstract && t.Assembly != typeof(object).Assembly;
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool deep) {
			object mapped;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object) return v;
			if (v is System.Array) {
				System.Array a = (System.Array)((System.Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map, deep), i);
				return a;
			}
			if (!deep || !Serialized(v.GetType())) return v;
			object k = map[v] = Copy(v);
			foreach (FieldInfo f in Fields(v.GetType())) if (!f.IsStatic) f.SetValue(k, CopyValue(f.GetValue(k), map, true));
			return k;
		}

		internal static void Destroy(Object o, float delay) {
			if ((object)o == null) return;
			doomed.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		internal static void DestroyNow(Object o) {
			if ((object)o == null || o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null) {
				foreach (Transform t in g.transform.Tree().Reverse().ToArray()) {
					foreach (Component c in t.gameObject.components.ToArray()) End(c);
					t.gameObject.destroyed = true;
				}
				g.transform.SetParentLocal(null);
				objects.RemoveAll(x => x.destroyed);
			} else if (o is Component) {
				Component c = (Component)o;
				End(c);
				c.gameObject.components.Remove(c);
			} else o.destroyed = true;
		}

		static void End(Component c) {
			if (c.destroyed) return;
			if (c is MonoBehaviour && awoken.Contains(c)) {
				if (Live(c)) Call(c, "OnDisable");
				Call(c, "OnDestroy");
			}
			c.destroyed = true;
			awoken.Remove(c); started.Remove(c); toStart.Remove(c);
			coroutines.RemoveAll(r => r.owner == c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine { routine = routine, owner = owner };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static bool Ready(Coroutine co) {
			object w = co.waitingFor;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time >= co.waitUntil;
			if (w is Coroutine) return ((Coroutine)w).done;
			PropertyInfo isDone = w.GetType().GetProperty("isDone");
			// Any other yielded object without an isDone property resumes in the next frame's
			// coroutine pass, after Update; Unity resumes WaitForEndOfFrame at the end of the
			// current frame and WaitForFixedUpdate after the next physics step.
			return isDone == null || (bool)isDone.GetValue(w);
		}

		static void Step(Coroutine co) {
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) { co.done = true; return; }
			object w = co.routine.Current;
			if (w is IEnumerator) w = StartCoroutine(co.owner, (IEnumerator)w);
			co.waitingFor = w;
			if (w is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)w).seconds;
		}

		static void Each(string message) {
			foreach (GameObject g in Live())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && started.Contains(c) && Live(c)) Call(c, message);
		}

		static void StartPending() {
			foreach (Component c in toStart.ToArray())
				if (Live(c) && started.Add(c)) { toStart.Remove(c); Call(c, "Start"); }
		}

		/// <summary>Runs one frame: deferred plug-in answers, Start, FixedUpdate steps, Update, coroutines, LateUpdate, OnGUI (once for each key pressed, then the Repaint), OnPostRender, then the frame's destroys.</summary>
		public static void Frame() {
			frameCount++;
			PluginQueue.RunDue();
			Time.BeginFrame();
			StartPending();
			while (Time.NextFixedStep()) {
				Time.inFixedStep = true;
				try { Each("FixedUpdate"); Physics.Step(); } finally { Time.inFixedStep = false; }
			}
			StartPending();
			Each("Update");
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || co.owner.destroyed) continue;
				// A coroutine whose GameObject is inactive is only skipped here and picks up again
				// once the object is active; Unity stops a GameObject's coroutines for good when
				// it is deactivated.
				if (!co.owner.gameObject.active) continue;
				if (Ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			Each("LateUpdate");
			for (int i = 0; i <= Input.keysDownCount; i++) {
				GUI.BeginFrame(i < Input.keysDownCount ? EventType.KeyDown : EventType.Repaint);
				Each("OnGUI");
			}
			GUI.EndFrame();
			foreach (Camera cam in Camera.allCameras) Send(cam.gameObject, "OnPostRender", null);
			foreach (var d in doomed.Where(d => d.Value <= Time.time).ToArray()) {
				doomed.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
		}
	}
}
