// Stand-in for the Unity engine's cameras, renderers, meshes, materials, textures, lights and audio.
// Nothing is drawn or heard: audio prints what it plays; cameras project points for real.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		/// <summary>
		/// Cameras are orthographic by default in this stub; a new Unity camera is perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1f);
		float? fixedAspect;

		public static Camera main {
			// Falls back to any enabled camera when none is tagged MainCamera, while Unity's
			// Camera.main gives null then.
			get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? allCameras.FirstOrDefault(); }
		}
		public static Camera[] allCameras {
			get { return Scene.Live().Where(g => g.active).SelectMany(g => g.GetComponents(typeof(Camera))).Cast<Camera>().Where(c => c.enabled).ToArray(); }
		}
		public float aspect { get { return fixedAspect ?? (float)Screen.width / Screen.height; } set { fixedAspect = value; } }
		public void ResetAspect() { fixedAspect = null; }
		public Matrix4x4 cameraToWorldMatrix {
			get { return Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1, 1, -1)); }
		}

		// The half extents of the view at distance d in front of the camera.
		float HalfHeight(float d) { return orthographic ? orthographicSize : d * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			float h = HalfHeight(v.z), w = h * aspect;
			return transform.position + transform.right * ((v.x * 2 - 1) * w) + transform.up * ((v.y * 2 - 1) * h) + transform.forward * v.z;
		}
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z), w = h * aspect;
			return new Vector3((local.x / w + 1) * 0.5f, (local.y / h + 1) * 0.5f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s) {
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : (near - transform.position).normalized;
			return new Ray(near, dir);
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Bounds bounds {
			get {
				if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
				Bounds b = new Bounds(vertices[0], Vector3.zero);
				foreach (Vector3 v in vertices) b.Encapsulate(v);
				return b;
			}
		}
		public void Optimize() { }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
		/// <summary>A unit cube centred on the origin, as the host's placeholder shape.</summary>
		public static Mesh Cube() {
			Mesh m = new Mesh { name = "Cube" };
			m.vertices = new[] { -1, 1 }.SelectMany(x => new[] { -1, 1 }.SelectMany(y => new[] { -1, 1 }.Select(z => new Vector3(x, y, z) * 0.5f))).ToArray();
			return m;
		}
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>As in Unity: the renderer's own copy of its shared material, made on first use, so a tint stays on this object.</summary>
		public Material material {
			get { if (sharedMaterial != null && sharedMaterial.owner != this) sharedMaterial = new Material(sharedMaterial) { owner = this }; return sharedMaterial; }
			set { sharedMaterial = value; }
		}
		public Material[] materials { get { return new[] { material }; } set { material = value.FirstOrDefault(); } }
		public bool castShadows, receiveShadows;
		/// <summary>World bounds of the mesh's corners, or a unit box at the object when it has none.</summary>
		public Bounds bounds {
			get {
				MeshFilter f = (MeshFilter)GetComponent(typeof(MeshFilter));
				Bounds local = f != null && f.mesh != null ? f.mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Vector3 c = local.center, e = local.extents;
				Bounds b = new Bounds(transform.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}
	}
	public class MeshRenderer : Renderer { }

	public class Shader : Object {
		/// <summary>
		/// Every name gives a new shader here, while Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		internal Renderer owner;
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; name = source.name; }
		/// <summary>
		/// The shader source in contents is ignored here; Unity builds the material's shader from
		/// it.
		/// </summary>
		public Material(string contents) { shader = new Shader(); name = "Material"; }
		/// <summary>
		/// Does nothing and reports success in this stub, whereas Unity activates the pass for the
		/// following draw calls.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public class PhysicMaterial : Object {
		public float bounciness, dynamicFriction;
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		internal static Texture2D FromFile(string file) {
			Texture2D t = new Texture2D(1, 1);
			t.LoadImage(File.ReadAllBytes(file));
			return t;
		}
		/// <summary>Reads the size from a PNG header; other data leaves the size as it is.</summary>
		public bool LoadImage(byte[] data) {
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') {
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
				return true;
			}
			return false;
		}
		public void Apply() { }
	}

	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 0.5f;
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		float startedAt = -1;
		public bool isPlaying { get { return startedAt >= 0 && (loop || Time.time - startedAt < Mathf.Max(clip ? clip.length : 0, 1f)); } }
		public void Play() {
			startedAt = Time.time;
			Console.WriteLine("[sound] " + (clip ? clip.name : "(no clip)") + (loop ? " (loop)" : "") + Heard);
		}
		static string Heard { get { return AudioListener.volume > 0 ? "" : " (muted)"; } }
		public void Stop() { startedAt = -1; }
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public static class GL {
		public const int LINES = 1, TRIANGLES = 4, QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
		public static void Color(Color c) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}
}
