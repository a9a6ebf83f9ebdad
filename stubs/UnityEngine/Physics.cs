// Stand-in for the Unity engine's physics: BoxColliders taken as world boxes from their transform's
// position and scale (rotation ignored), raycasts, sphere overlaps and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		public Collider() { Physics.colliders.Add(this); }

		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
			Vector3 half = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// No shown code reads isKinematic or useGravity, so a Rigidbody here never falls or moves.
		/// Unity moves a non-kinematic body by its velocity and gravity.
		/// </summary>
		public bool isKinematic;
		public bool useGravity = true;
	}

	public static class Physics
	{
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> Active(int mask)
		{
			colliders.RemoveAll(c => c.destroyed);
			return colliders.FindAll(c => (mask & (1 << c.gameObject.layer)) != 0 && c.Live);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Active(layerMask))
			{
				Vector3 min, max;
				c.Bounds(out min, out max);
				float t;
				if (!Slab(ray, min, max, out t) || t > maxDistance || t >= best) continue;
				best = t;
				hit.collider = c;
				hit.distance = t;
				hit.point = ray.origin + ray.direction * t;
			}
			return hit.collider != null;
		}

		/// <summary>Entry distance along the ray; a ray that starts inside the box does not hit it.</summary>
		static bool Slab(Ray ray, Vector3 min, Vector3 max, out float t)
		{
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			t = near;
			return near <= far && near >= 0f;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Active(layerMask).FindAll(c =>
			{
				Vector3 min, max;
				c.Bounds(out min, out max);
				Vector3 p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return (p - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		/// <summary>One fixed step: OnTriggerEnter when an overlap begins, OnTriggerStay while it lasts, for a trigger against a box on a Rigidbody.</summary>
		internal static void Step()
		{
			List<Collider> all = Active(~0);
			Rigidbody[] body = all.ConvertAll(c => c.Body).ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
			{
				if (body[i] == null) continue;
				for (int j = 0; j < all.Count; j++)
				{
					// A pair of two bodies is taken once, from its first collider.
					if (body[j] == body[i] || body[j] != null && j < i || !all[i].isTrigger && !all[j].isTrigger) continue;
					if (Overlap(all[i], all[j])) now.Add(Tuple.Create(all[i], all[j]));
				}
			}
			foreach (Tuple<Collider, Collider> pair in now)
			{
				string message = contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(pair.Item1, pair.Item2, message);
				Send(pair.Item2, pair.Item1, message);
			}
			// A pair that stops overlapping is dropped without a message, so OnTriggerExit is
			// never sent. Unity sends OnTriggerExit when such an overlap ends.
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static void Send(Collider to, Collider other, string message)
		{
			if (!to.Live) return;
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).isActiveAndEnabled) Engine.Call(c, message, other);
		}
	}
}
