// Stand-in for the Unity engine's physics: rigidbodies under gravity and forces, box and sphere colliders in the
// XY plane (the game is flat), trigger and collision messages with contacts, a bounce and friction off solid colliders, Raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag;
		public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
		public RigidbodyInterpolation interpolation;
		public Vector3 centerOfMass;
		internal Vector3 pendingVelocity;
		bool sleeping;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) {
			sleeping = false;
			switch (mode) {
				case ForceMode.Force: pendingVelocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: pendingVelocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public bool IsSleeping() { return sleeping; }
		public void Sleep() { sleeping = true; velocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		internal void Integrate(float dt) {
			if (isKinematic || sleeping) { pendingVelocity = Vector3.zero; return; }
			if (useGravity) velocity += Physics.gravity * dt;
			velocity += pendingVelocity;
			pendingVelocity = Vector3.zero;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			transform.position += velocity * dt;
			if (!freezeRotation && angularVelocity != Vector3.zero)
				transform.rotation = Quaternion.Euler(angularVelocity * (dt * Mathf.Rad2Deg)) * transform.rotation;
			if (velocity.sqrMagnitude < 1e-6f && (!useGravity || Physics.gravity == Vector3.zero)) sleeping = true;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody { get { return rigidbody; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal virtual float Radius { get { return 0; } }
		internal float Bounce {
			get { PhysicMaterial m = material ?? sharedMaterial; return m ? m.bounciness : 0f; }
		}
		// Unity's default material rubs with 0.6.
		internal float Friction {
			get { PhysicMaterial m = material ?? sharedMaterial; return m ? m.dynamicFriction : 0.6f; }
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds {
			get {
				Vector3 e = size * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		internal override float Radius {
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
		}
		public override Bounds bounds {
			get { float r = Radius; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2); }
		}
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider ? collider.rigidbody : null; } }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Colliders() {
			return Scene.Live().Where(g => g.active).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
		}

		/// <summary>The overlap of a moving collider with another in the XY plane, and the normal pushing it out.</summary>
		static bool Overlap(Collider a, Collider b, out Vector3 normal, out float depth, out Vector3 point) {
			Bounds ba = a.bounds, bb = b.bounds;
			normal = Vector3.zero; depth = 0; point = ba.center;
			if (a.Radius > 0) {
				Vector3 c = ba.center, r = a.Radius * Vector3.one;
				Vector3 closest = new Vector3(Mathf.Clamp(c.x, bb.min.x, bb.max.x), Mathf.Clamp(c.y, bb.min.y, bb.max.y), c.z);
				if (b.Radius > 0) closest = bb.center + (new Vector3(c.x, c.y, bb.center.z) - bb.center).normalized * b.Radius;
				Vector3 d = c - closest; d.z = 0;
				point = closest;
				if (d.sqrMagnitude > 1e-8f) {
					if (d.magnitude >= a.Radius) return false;
					normal = d.normalized; depth = a.Radius - d.magnitude;
					return true;
				}
			}
			float ox = Mathf.Min(ba.max.x, bb.max.x) - Mathf.Max(ba.min.x, bb.min.x);
			float oy = Mathf.Min(ba.max.y, bb.max.y) - Mathf.Max(ba.min.y, bb.min.y);
			if (ox <= 0 || oy <= 0) return false;
			if (ox < oy) { normal = new Vector3(ba.center.x < bb.center.x ? -1 : 1, 0, 0); depth = ox; }
			else { normal = new Vector3(0, ba.center.y < bb.center.y ? -1 : 1, 0); depth = oy; }
			point = ba.center - normal * (ba.extents.x < ba.extents.y ? ba.extents.x : ba.extents.y);
			return true;
		}

		static void Tell(Component c, string message, object arg) { if (c && c.gameObject.active) c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver); }

		internal static void Step() {
			float dt = Time.fixedDeltaTime;
			Rigidbody[] bodies = Scene.Live().Where(g => g.active).Select(g => (Rigidbody)g.GetComponent(typeof(Rigidbody))).Where(r => r != null).ToArray();
			foreach (Rigidbody r in bodies) r.Integrate(dt);
			Collider[] all = Colliders().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Rigidbody r in bodies) {
				// Kinematic bodies are never the moving side here, so a kinematic trigger passing
				// over a collider with no rigidbody raises no messages, though Unity sends trigger
				// messages in that case.
				if (r.isKinematic || !r.detectCollisions) continue;
				foreach (Collider a in r.gameObject.components.OfType<Collider>().Where(c => c.enabled).ToArray())
					foreach (Collider b in all) {
						if (b.gameObject == a.gameObject || !a || !b || !a.enabled || !b.enabled) continue;
						Vector3 n, p; float depth;
						bool trigger = a.isTrigger || b.isTrigger;
						if (!Overlap(a, b, out n, out depth, out p)) continue;
						now.Add((a, b));
						bool first = !touching.Contains((a, b));
						if (trigger) {
							Tell(a, first ? "OnTriggerEnter" : "OnTriggerStay", b);
							Tell(b, first ? "OnTriggerEnter" : "OnTriggerStay", a);
							continue;
						}
						Vector3 v = r.velocity;
						// Only the body being stepped is pushed out and has its velocity changed;
						// the other collider's rigidbody, if any, is left as it is, whereas Unity
						// resolves the contact on both.
						r.transform.position += n * depth;
						float into = Vector3.Dot(v, n);
						if (into < 0) {
							// The normal part bounces back; friction takes from the sliding part in proportion to the push.
							float push = -(1f + (a.Bounce + b.Bounce) * 0.5f) * into;
							Vector3 slide = v - n * into;
							float rub = Mathf.Min(slide.magnitude, (a.Friction + b.Friction) * 0.5f * push);
							r.velocity = slide - (rub > 0 ? slide.normalized * rub : Vector3.zero) + n * (push + into);
						}
						Collision ca = new Collision { collider = b, contacts = new[] { new ContactPoint { point = p, normal = n } } };
						Collision cb = new Collision { collider = a, contacts = new[] { new ContactPoint { point = p, normal = -n } } };
						Tell(a, first ? "OnCollisionEnter" : "OnCollisionStay", ca);
						Tell(b, first ? "OnCollisionEnter" : "OnCollisionStay", cb);
					}
			}
			foreach (var pair in touching.Where(t => !now.Contains(t)).ToArray()) {
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				Tell(pair.Item1, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger ? (object)pair.Item2 : new Collision { collider = pair.Item2, contacts = new ContactPoint[0] });
				Tell(pair.Item2, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger ? (object)pair.Item1 : new Collision { collider = pair.Item1, contacts = new ContactPoint[0] });
			}
			touching = now;
		}

		internal static void Reset() { touching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }
		/// <summary>The nearest collider whose bounds the ray enters.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			float best = distance;
			// A ray that starts inside a collider's bounds hits it at distance 0 here, while Unity
			// does not report colliders the ray starts inside.
			foreach (Collider c in Colliders()) {
				Bounds b = c.bounds;
				float tmin = 0, tmax = best;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
					if (Mathf.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					tmin = Mathf.Max(tmin, Mathf.Min(t1, t2)); tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
					miss = tmin > tmax;
				}
				if (miss || tmin >= best) continue;
				best = tmin;
				// The normal is always the reverse of the ray direction in this stub, unlike
				// Unity, which gives the normal of the surface that was hit.
				hit = new RaycastHit { point = ray.GetPoint(tmin), normal = -ray.direction, distance = tmin, collider = c };
			}
			return hit.collider != null;
		}
	}
}
