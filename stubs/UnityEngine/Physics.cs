// Stand-in for the engine's physics, plain: axis-aligned box colliders, triggers, rays, character and rigid bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		/// <summary>
		/// Only the center follows the rotation. The box keeps the world axes and its size is never
		/// turned, whereas Unity's bounds enclose the rotated collider.
		/// </summary>
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 center = transform.position + transform.rotation * Vector3.Scale(LocalCenter, scale);
			Vector3 size = Vector3.Scale(LocalSize, scale);
			Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
			min = center - half;
			max = center + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center = Vector3.zero;

		public bool isGrounded { get; private set; }

		internal override Vector3 LocalCenter { get { return center; } }
		/// <summary>
		/// The capsule is treated here as a box as wide and deep as twice the radius, unlike
		/// Unity's rounded capsule.
		/// </summary>
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }

		/// <summary>Moves axis by axis, stopping against the non-trigger colliders of other objects; other characters are passed through.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			float[] steps = { motion.x, motion.y, motion.z };
			for (int axis = 0; axis < 3; axis++)
			{
				if (steps[axis] == 0)
					continue;
				transform.position += Physics.Axis(axis) * steps[axis];
				foreach (Collider other in Physics.colliders.ToArray())
				{
					if (other.isTrigger || other is CharacterController || !other.Live || other.transform.root == transform.root)
						continue;
					Vector3 min, max, otherMin, otherMax;
					Bounds(out min, out max);
					other.Bounds(out otherMin, out otherMax);
					if (!Physics.Overlap(min, max, otherMin, otherMax))
						continue;
					float push = steps[axis] > 0 ? Physics.Get(otherMin, axis) - Physics.Get(max, axis) : Physics.Get(otherMax, axis) - Physics.Get(min, axis);
					transform.position += Physics.Axis(axis) * push;
					flags |= axis != 1 ? CollisionFlags.Sides : steps[axis] < 0 ? CollisionFlags.Below : CollisionFlags.Above;
				}
			}
			isGrounded = (flags & CollisionFlags.Below) != 0;
			return flags;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public bool useGravity = true;

		/// <summary>A force over one fixed step on a body of unit mass.</summary>
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static Dictionary<(GameObject, GameObject), (Collider, Collider)> contacts = new Dictionary<(GameObject, GameObject), (Collider, Collider)>();

		internal static void ComponentAdded(Component c)
		{
			if (c is Collider)
				colliders.Add((Collider)c);
			if (c is Rigidbody)
				bodies.Add((Rigidbody)c);
		}

		internal static void ComponentRemoved(Component c)
		{
			colliders.Remove(c as Collider);
			bodies.Remove(c as Rigidbody);
		}

		internal static Vector3 Axis(int axis) { return axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward; }
		internal static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		internal static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
		{
			const float eps = 1e-4f;
			return aMin.x < bMax.x - eps && aMax.x > bMin.x + eps
				&& aMin.y < bMax.y - eps && aMax.y > bMin.y + eps
				&& aMin.z < bMax.z - eps && aMax.z > bMin.z + eps;
		}

		static bool HasBody(GameObject go) { return go.GetComponent<Rigidbody>() != null || go.GetComponent<CharacterController>() != null; }

		/// <summary>
		/// One fixed step: rigid bodies move, then every overlap of a trigger with another collider,
		/// where one of the two objects has a body, sends OnTriggerEnter, Stay or Exit to both objects.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in bodies.ToArray())
			{
				if (body.destroyed || !body.gameObject.activeInHierarchy)
					continue;
				if (body.useGravity)
					body.velocity += gravity * dt;
				// Bodies only follow their velocity here and never collide with or stop against
				// colliders, unlike Unity's rigid bodies.
				body.transform.position += body.velocity * dt;
			}
			Collider[] live = colliders.Where(c => c.Live).ToArray();
			var current = new Dictionary<(GameObject, GameObject), (Collider, Collider)>();
			foreach (Collider a in live)
			{
				if (!HasBody(a.gameObject))
					continue;
				Vector3 aMin, aMax, bMin, bMax;
				a.Bounds(out aMin, out aMax);
				foreach (Collider b in live)
				{
					if (!(a.isTrigger || b.isTrigger) || a.transform.root == b.transform.root)
						continue;
					var key = Key(a.gameObject, b.gameObject);
					if (current.ContainsKey(key))
						continue;
					b.Bounds(out bMin, out bMax);
					if (Overlap(aMin, aMax, bMin, bMax))
						current[key] = key.Item1 == a.gameObject ? (a, b) : (b, a);
				}
			}
			var previous = contacts;
			contacts = current;
			foreach (var pair in current)
				Notify(pair.Value, previous.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in previous)
				if (!current.ContainsKey(pair.Key) && pair.Value.Item1.Live && pair.Value.Item2.Live)
					Notify(pair.Value, "OnTriggerExit");
		}

		static (GameObject, GameObject) Key(GameObject a, GameObject b)
		{
			return a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
		}

		static void Notify((Collider, Collider) pair, string message)
		{
			Engine.SendMessage(pair.Item1.gameObject, message, new object[] { pair.Item2 });
			Engine.SendMessage(pair.Item2.gameObject, message, new object[] { pair.Item1 });
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

		/// <summary>The nearest non-trigger collider on the mask's layers that the ray enters within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (Collider c in colliders)
			{
				// Triggers are always skipped here, while Unity's raycasts hit triggers by
				// default.
				if (c.isTrigger || !c.Live || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				float enter = 0, exit = float.MaxValue;
				int enterAxis = -1;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(min, axis), hi = Get(max, axis);
					if (Math.Abs(d) < 1e-8f)
					{
						miss = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2)
					{
						float t = t1;
						t1 = t2;
						t2 = t;
					}
					if (t1 > enter)
					{
						enter = t1;
						enterAxis = axis;
					}
					exit = Math.Min(exit, t2);
					miss = enter > exit;
				}
				if (miss || enterAxis < 0 || enter > best)
					continue;
				best = enter;
				found = true;
				hitInfo.distance = enter;
				hitInfo.point = ray.GetPoint(enter);
				hitInfo.normal = Axis(enterAxis) * (Get(ray.direction, enterAxis) > 0 ? -1f : 1f);
				hitInfo.collider = c;
			}
			return found;
		}
	}
}
