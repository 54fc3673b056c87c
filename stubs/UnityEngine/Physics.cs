// Stand-in for Unity's physics on axis-aligned boxes only, with no rotation of boxes, friction or bounce:
// colliders and their trigger events, the character controller, falling rigidbodies, and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 min, max;
		public Bounds(Vector3 center, Vector3 size) { min = center - size / 2; max = center + size / 2; }
		public bool Intersects(Bounds b)
		{
			// Boxes that only touch do not intersect here, whereas Unity's Bounds.Intersects
			// counts touching boxes as intersecting.
			return min.x < b.max.x && max.x > b.min.x && min.y < b.max.y && max.y > b.min.y && min.z < b.max.z && max.z > b.min.z;
		}
		// A box that moved from before to this comes down onto the top of b.
		internal bool LandsOn(Bounds before, Bounds b)
		{
			bool flat = min.x < b.max.x && max.x > b.min.x && min.z < b.max.z && max.z > b.min.z;
			return flat && before.min.y >= b.max.y - Physics.Skin && min.y <= b.max.y + Physics.Skin;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// Only enabled non-trigger BoxColliders block movement, landing and rays here; in Unity
		/// any non-trigger collider does.
		/// </summary>
		internal bool Solid { get { return !isTrigger && this is BoxCollider && Live; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		/// <summary>
		/// Unlike Unity's, these bounds ignore the transform's rotation and scale.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		internal readonly HashSet<Collider> touching = new HashSet<Collider>();

		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			Vector3 away = transform.position - position;
			float distance = away.magnitude;
			if (distance > radius) return;
			position.y -= upwardsModifier;
			// The result goes straight into velocity with no mass or time step, unlike Unity's
			// default force mode.
			velocity = velocity + (transform.position - position).normalized * (force * (1 - distance / radius));
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded { get; private set; }

		public override Bounds bounds
		{
			// A box 2 × radius wide stands in for Unity's capsule.
			get { return new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2)); }
		}

		/// <summary>
		/// There is no slope limit or step offset, unlike Unity's Move.
		/// </summary>
		public void Move(Vector3 motion)
		{
			var hits = new List<Collider>();
			Bounds before = bounds;
			Vector3 p = transform.position;
			p.y += motion.y;
			transform.position = p;
			isGrounded = false;
			foreach (Collider box in Physics.Solids(gameObject))
			{
				Bounds b = box.bounds, now = bounds;
				if (!now.LandsOn(before, b)) continue;
				p.y += b.max.y - now.min.y;
				transform.position = p;
				isGrounded = true;
				hits.Add(box);
			}
			for (int axis = 0; axis < 2; axis++)
			{
				float step = axis == 0 ? motion.x : motion.z;
				if (axis == 0) p.x += step; else p.z += step;
				transform.position = p;
				foreach (Collider box in Physics.Solids(gameObject))
				{
					Bounds b = box.bounds, now = bounds;
					if (!now.Intersects(b) || now.min.y >= b.max.y - Physics.Skin) continue;
					if (axis == 0) p.x += step > 0 ? b.min.x - now.max.x : b.max.x - now.min.x;
					else p.z += step > 0 ? b.min.z - now.max.z : b.max.z - now.min.z;
					transform.position = p;
					if (!hits.Contains(box)) hits.Add(box);
				}
			}
			foreach (Collider box in hits)
				gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = box.gameObject, collider = box });
		}
	}

	public static class Physics
	{
		const float Gravity = 9.81f;
		internal const float Skin = 0.001f;
		static readonly HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
		static List<Collider> colliders = new List<Collider>();

		internal static IEnumerable<Collider> Solids(GameObject except)
		{
			foreach (Collider c in colliders) if (c.gameObject != except && c.Solid) yield return c;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			Vector3 d = direction.normalized;
			foreach (Collider c in colliders)
			{
				// Triggers are skipped, while Unity's Raycast hits them by default.
				if (!c.Solid) continue;
				Bounds b = c.bounds;
				float near = 0, far = distance;
				bool hit = Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far)
					&& Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)
					&& Slab(origin.z, d.z, b.min.z, b.max.z, ref near, ref far);
				if (hit && near > 0) return true;
			}
			return false;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		internal static void Reset() { overlapping.Clear(); colliders.Clear(); }

		// One step, run by the host's frame before Update.
		internal static void Step(float dt)
		{
			colliders = new List<Collider>();
			var bodies = new List<Rigidbody>();
			foreach (GameObject go in Host.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is Collider && ((Collider)c).enabled) colliders.Add((Collider)c);
					if (c is Rigidbody) bodies.Add((Rigidbody)c);
				}
			}
			foreach (Rigidbody body in bodies) Fall(body, dt);

			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
			{
				if (a.GetComponent<Rigidbody>() == null && a.GetComponent<CharacterController>() == null) continue;
				foreach (Collider b in colliders)
				{
					if (b.gameObject == a.gameObject || !(a.isTrigger || b.isTrigger) || !a.bounds.Intersects(b.bounds)) continue;
					var pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
					if (now.Add(pair) && !overlapping.Contains(pair))
					{
						// Only OnTriggerEnter is sent; Unity also sends OnTriggerStay and
						// OnTriggerExit.
						if (a.Live && b.Live) a.gameObject.SendMessage("OnTriggerEnter", b);
						if (a.Live && b.Live) b.gameObject.SendMessage("OnTriggerEnter", a);
					}
				}
			}
			overlapping.Clear();
			overlapping.UnionWith(now);
		}

		static void Fall(Rigidbody body, float dt)
		{
			if (body.isKinematic) return;
			Collider own = body.GetComponent<BoxCollider>();
			Bounds before = own != null ? own.bounds : new Bounds(body.transform.position, Vector3.zero);
			if (body.useGravity) body.velocity.y -= Gravity * dt;
			body.transform.position = body.transform.position + body.velocity * dt;
			Bounds now = own != null ? own.bounds : new Bounds(body.transform.position, Vector3.zero);
			var touched = new HashSet<Collider>();
			foreach (Collider box in Solids(body.gameObject))
			{
				Bounds b = box.bounds;
				// Only landing on a box's top stops a body or sends OnCollisionEnter; Unity also
				// stops and reports side hits.
				if (!now.LandsOn(before, b)) continue;
				Vector3 p = body.transform.position;
				p.y += b.max.y - now.min.y;
				body.transform.position = p;
				body.velocity = Vector3.zero;
				touched.Add(box);
				if (body.touching.Contains(box)) continue;
				var hit = new Collision { gameObject = box.gameObject, collider = box };
				body.gameObject.SendMessage("OnCollisionEnter", hit);
				box.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = body.gameObject, collider = own });
			}
			body.touching.Clear();
			body.touching.UnionWith(touched);
		}
	}
}
