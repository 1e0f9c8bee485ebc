// A plain stand-in for the Unity engine: colliders as boxes around their object, triggers, rays and rigid bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal virtual Vector3 extents { get { return Vector3.zero; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
		internal override Vector3 extents { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 extents { get { return new Vector3(radius, radius, radius); } }
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public Vector3 velocity;
		internal Vector3 force;

		public void AddRelativeForce(Vector3 relativeForce)
		{
			force = force + transform.rotation * relativeForce;
		}

		public void AddRelativeForce(float x, float y, float z)
		{
			AddRelativeForce(new Vector3(x, y, z));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

		static float Axis(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}

		static IEnumerable<T> All<T>() where T : Component
		{
			return Engine.scene.SelectMany(g => g.components.OfType<T>()).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (Collider c in All<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				// near starts at 0, so a ray that begins inside a box hits it at distance 0.
				// Unity's Raycast misses colliders the ray starts inside.
				float near = 0f, far = hitInfo.distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = Axis(ray.origin, i), d = Axis(ray.direction, i);
					float min = Axis(c.transform.position - c.extents, i), max = Axis(c.transform.position + c.extents, i);
					if (Math.Abs(d) < 1e-6f)
					{
						if (o < min || o > max)
							far = -1f;
						continue;
					}
					float t1 = (min - o) / d, t2 = (max - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && (hitInfo.collider == null || near < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, distance = near };
			}
			return hitInfo.collider != null;
		}

		static bool Overlap(Component a, Component b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			if (a is CircleCollider2D c1 && b is CircleCollider2D c2)
				return c1.enabled && c2.enabled && Math.Sqrt(d.x * d.x + d.y * d.y) < c1.radius + c2.radius;
			if (a is Collider a3 && b is Collider b3)
			{
				Vector3 e = a3.extents + b3.extents;
				return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
			}
			return false;
		}

		internal static void Step()
		{
			foreach (Rigidbody body in All<Rigidbody>())
			{
				// No gravity acts here, unlike a Unity Rigidbody, whose useGravity is on by
				// default.
				body.velocity = (body.velocity + body.force * (Time.deltaTime / body.mass)) * Math.Max(0f, 1f - body.drag * Time.deltaTime);
				if (body.force.magnitude == 0f && body.velocity.magnitude < 0.1f)
					body.velocity = Vector3.zero;
				body.force = Vector3.zero;
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			}
			List<Component> colliders = All<Component>().Where(c => c is Collider || c is Collider2D).ToList();
			var now = new HashSet<(Component, Component)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j]))
						now.Add((colliders[i], colliders[j]));
			// Any overlapping pair gets trigger messages, with no isTrigger or Rigidbody needed,
			// and the objects are never pushed apart. Only 2D pairs get an exit message, unlike
			// Unity.
			foreach (var (a, b) in now.Where(p => !touching.Contains(p)))
			{
				string message = a is Collider ? "OnTriggerEnter" : "OnTriggerEnter2D";
				Engine.Send(a.gameObject, message, b);
				Engine.Send(b.gameObject, message, a);
			}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 is Collider2D && p.Item1 && p.Item2))
			{
				Engine.Send(a.gameObject, "OnTriggerExit2D", b);
				Engine.Send(b.gameObject, "OnTriggerExit2D", a);
			}
			touching = now;
		}

		internal static void Reset()
		{
			touching.Clear();
		}
	}
}
