// Stand-in for the Unity engine (UnityEngine): a plain physics with no physics engine. Bodies
// move by their velocity each fixed step, rays hit boxes, and boxes that start to overlap send
// OnTriggerEnter / OnCollisionEnter to both sides.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotation = 112 }
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1f;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
			velocity = velocity + force / mass * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
	}

	/// <summary>An axis-aligned box of size times the object's scale, round the object's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal (Vector3 min, Vector3 max) Bounds()
		{
			// Unlike Unity's box collider, this box has no centre offset and ignores the object's
			// rotation, so it stays aligned to the world axes.
			Vector3 s = Vector3.Scale(size, transform.lossyScale), p = transform.position;
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			return (p - half, p + half);
		}
	}

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public Transform transform => (collider.attachedRigidbody as Component ?? collider).transform;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider == null ? null : (collider.attachedRigidbody as Component ?? collider).transform;
	}

	public static class Physics
	{
		static readonly bool[,] ignored = new bool[32, 32];
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) =>
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

		internal static void Reset() => touching.Clear();

		/// <summary>The enabled boxes with their bounds; a box scaled to nothing meets nothing.</summary>
		static List<(BoxCollider box, (Vector3 min, Vector3 max) bounds)> Boxes() =>
			Engine.All.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>()).Where(b => b.enabled)
				.Select(b => (box: b, bounds: b.Bounds())).Where(b => b.bounds.max.x > b.bounds.min.x && b.bounds.max.y > b.bounds.min.y && b.bounds.max.z > b.bounds.min.z).ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			float best = float.MaxValue, length = direction.magnitude;
			if (length == 0) return false;
			Vector3 d = direction / length;
			foreach (var (box, (min, max)) in Boxes())
			{
				if (Inside(origin, min, max)) continue;
				float near = 0, far = maxDistance;
				if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
					|| !Slab(origin.z, d.z, min.z, max.z, ref near, ref far) || near >= best) continue;
				best = near;
				hit = new RaycastHit { collider = box };
			}
			return hit.collider != null;
		}

		static bool Inside(Vector3 p, Vector3 min, Vector3 max) =>
			p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		/// <summary>One fixed step: bodies move, then new overlaps send their messages.</summary>
		internal static void Step(float dt)
		{
			// Bodies move only by their velocity: unlike Unity there is no gravity, drag, rotation
			// or collision response, so solid bodies pass through each other and only get the
			// enter messages.
			foreach (var body in Engine.All.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
			{
				if (body.isKinematic) continue;
				Vector3 v = body.velocity;
				if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				body.transform.position = body.transform.position + v * dt;
			}
			var boxes = Boxes().Select(b => (b.box, body: b.box.attachedRigidbody, b.bounds)).ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			var events = new List<(BoxCollider, BoxCollider, Vector3)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var (a, ra, (amin, amax)) = boxes[i];
					var (b, rb, (bmin, bmax)) = boxes[j];
					if ((ra == null && rb == null) || ra == rb || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
					if (!a.isTrigger && !b.isTrigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
					if (!(amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
						events.Add((a, b, (new Vector3(Math.Max(amin.x, bmin.x), Math.Max(amin.y, bmin.y), Math.Max(amin.z, bmin.z))
							+ new Vector3(Math.Min(amax.x, bmax.x), Math.Min(amax.y, bmax.y), Math.Min(amax.z, bmax.z))) / 2));
				}
			touching = now;
			// Only enter messages are sent: unlike Unity there is no OnTriggerStay, OnTriggerExit,
			// OnCollisionStay or OnCollisionExit, because an overlap that ends is just dropped
			// from the touching set.
			foreach (var (a, b, point) in events)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				Notify(a, b, trigger, point);
				Notify(b, a, trigger, point);
			}
		}

		static void Notify(BoxCollider self, BoxCollider other, bool trigger, Vector3 point)
		{
			if (self.destroyed || other.destroyed) return;
			var collision = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
			var targets = new List<GameObject> { self.gameObject };
			var body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			foreach (var g in targets)
				foreach (var script in g.GetComponents<MonoBehaviour>())
					if (trigger) Engine.Call(script, "OnTriggerEnter", other);
					else Engine.Call(script, "OnCollisionEnter", collision);
		}
	}
}
