// Stand-in for the game engine's physics (UnityEngine): sphere and box colliders, rays and lines
// against them, rigidbodies moved by their velocity, and enter messages when colliders begin to
// overlap. A host's small loop, not a physics engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>
		/// Colliders other than sphere and box are never hit by a cast here, unlike Unity, which
		/// casts against every collider type.
		/// </summary>
		internal virtual bool Raycast(Ray ray, out float distance) { distance = 0; return false; }
		/// <summary>The point of this collider nearest to p.</summary>
		internal virtual Vector3 ClosestPoint(Vector3 p) { return transform.position; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - transform.position;
			float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - radius * radius;
			float disc = b * b - c;
			distance = 0;
			if (disc < 0) return false;
			float sq = (float)Math.Sqrt(disc);
			// A ray starting inside the sphere reports its exit point, and the box does the same
			// by taking tmax; Unity's raycasts do not detect a collider that contains the ray's
			// origin.
			distance = -b - sq >= 0 ? -b - sq : -b + sq;
			return distance >= 0;
		}
		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return d.magnitude <= radius ? p : transform.position + d.normalized * radius;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformDirection(ray.direction);
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float h = size[i] / 2;
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < -h || o[i] > h) return false; continue; }
				float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < tmin || tmax < 0) return false;
			distance = tmin >= 0 ? tmin : tmax;
			return true;
		}
		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			for (int i = 0; i < 3; i++) l[i] = Mathf.Clamp(l[i], -size[i] / 2, size[i] / 2);
			return transform.TransformPoint(l);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int bits) { return new LayerMask { value = bits }; }

		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		static LayerMask() { Reset(); }
		internal static void Reset()
		{
			layers.Clear();
			layers["Default"] = 0; layers["TransparentFX"] = 1; layers["Ignore Raycast"] = 2; layers["Water"] = 4; layers["UI"] = 5;
		}
		/// <summary>A name not seen yet gets the next free layer from 8 on.</summary>
		public static int NameToLayer(string layerName)
		{
			int l;
			if (layers.TryGetValue(layerName, out l)) return l;
			// Unity instead gives -1 for a layer name the project does not define.
			l = Math.Max(8, layers.Count + 3);
			layers[layerName] = l;
			return l;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset() { touching.Clear(); LayerMask.Reset(); gravity = new Vector3(0, -9.81f, 0); }

		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject g in Engine.SceneObjects())
				foreach (Component c in g.components)
					if (c is Collider && ((Collider)c).enabled && !c.destroyed) list.Add((Collider)c);
			return list;
		}

		public static bool Raycast(Ray ray) { RaycastHit hit; return Raycast(ray.origin, ray.direction, out hit); }
		/// <summary>The nearest hit of enabled colliders, not on the "Ignore Raycast" layer.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Cast(new Ray(origin, direction), float.PositiveInfinity, DefaultRaycastLayers, out hitInfo);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Linecast(start, end, out hitInfo, DefaultRaycastLayers);
		}
		/// <summary>Tests only the colliders on the layers whose bits the mask holds.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Cast(new Ray(start, end - start), Vector3.Distance(start, end), layerMask, out hitInfo);
		}

		/// <summary>Every layer but "Ignore Raycast".</summary>
		const int DefaultRaycastLayers = ~(1 << 2);

		static bool Cast(Ray ray, float maxDistance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				float d;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Raycast(ray, out d) || d > best) continue;
				best = d;
				found = true;
				hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
			}
			return found;
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider)
				return Vector3.Distance(b.ClosestPoint(a.transform.position), a.transform.position) <= ((SphereCollider)a).radius;
			if (b is SphereCollider) return Overlap(b, a);
			return BoxesOverlap((BoxCollider)a, (BoxCollider)b);
		}

		/// <summary>Separating axes of two oriented boxes.</summary>
		static bool BoxesOverlap(BoxCollider a, BoxCollider b)
		{
			Quaternion ra0 = a.transform.rotation, rb0 = b.transform.rotation;
			Vector3[] ax = { ra0 * Vector3.right, ra0 * Vector3.up, ra0 * Vector3.forward };
			Vector3[] bx = { rb0 * Vector3.right, rb0 * Vector3.up, rb0 * Vector3.forward };
			var axes = new List<Vector3>(ax);
			axes.AddRange(bx);
			foreach (Vector3 u in ax) foreach (Vector3 v in bx) axes.Add(Vector3.Cross(u, v));
			Vector3 t = b.transform.position - a.transform.position;
			foreach (Vector3 axis in axes)
			{
				if (axis.sqrMagnitude < 1e-8f) continue;
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++)
				{
					ra += Math.Abs(Vector3.Dot(ax[i], axis)) * a.size[i] / 2;
					rb += Math.Abs(Vector3.Dot(bx[i], axis)) * b.size[i] / 2;
				}
				if (Math.Abs(Vector3.Dot(t, axis)) > ra + rb) return false;
			}
			return true;
		}

		/// <summary>Moves rigidbodies, then tells both objects of each pair that began to overlap.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject g in Engine.SceneObjects().ToArray())
			{
				Rigidbody r = g.rigidbody;
				if (r == null || r.isKinematic) continue;
				if (r.useGravity) r.velocity += gravity * dt;
				// Bodies move only by velocity and gravity, so overlapping ones pass through each
				// other, with none of the contact response Unity gives.
				g.transform.position += r.velocity * dt;
			}
			List<Collider> all = Colliders();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			var began = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					if (all[i].gameObject == all[j].gameObject || !Overlap(all[i], all[j])) continue;
					var pair = new KeyValuePair<Collider, Collider>(all[i], all[j]);
					now.Add(pair);
					if (!touching.Contains(pair)) began.Add(pair);
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var p in began)
			{
				// Enter messages go to any overlapping pair, with or without a Rigidbody, while
				// Unity needs a Rigidbody on at least one of the two.
				if (p.Key.isTrigger || p.Value.isTrigger)
				{
					Tell(p.Key.gameObject, "OnTriggerEnter", p.Value);
					Tell(p.Value.gameObject, "OnTriggerEnter", p.Key);
				}
				else
				{
					Tell(p.Key.gameObject, "OnCollisionEnter", new Collision { collider = p.Value });
					Tell(p.Value.gameObject, "OnCollisionEnter", new Collision { collider = p.Key });
				}
			}
		}

		static void Tell(GameObject g, string message, object arg)
		{
			if (g.destroyed) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Messages.Call((MonoBehaviour)c, message, arg);
		}
	}
}
