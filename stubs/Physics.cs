// Stand-in for the Unity engine's physics and cameras: colliders are axis-aligned boxes, rays find
// the nearest box they enter, and each frame a body's new and ended overlaps reach its scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Vector3 size = new Vector3 (1, 1, 1);
		public bool isTrigger;

		Vector3 min => transform.position - size * 0.5f;
		Vector3 max => transform.position + size * 0.5f;

		internal bool Overlaps (Collider other)
		{
			for (int axis = 0; axis < 3; axis++)
				if (min[axis] > other.max[axis] || other.min[axis] > max[axis])
					return false;
			return true;
		}

		/// <summary>How far along the ray it enters this box, or -1 where it misses or starts inside.</summary>
		internal float Enter (Vector3 origin, Vector3 direction, float maxDistance)
		{
			float near = 0, far = maxDistance;
			bool inside = true;
			for (int axis = 0; axis < 3; axis++) {
				inside &= origin[axis] >= min[axis] && origin[axis] <= max[axis];
				if (Math.Abs (direction[axis]) < 1e-9f) {
					if (origin[axis] < min[axis] || origin[axis] > max[axis])
						return -1;
					continue;
				}
				float t1 = (min[axis] - origin[axis]) / direction[axis], t2 = (max[axis] - origin[axis]) / direction[axis];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return inside || near > far ? -1 : near;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		static readonly Dictionary<Collider, HashSet<Collider>> touching = new Dictionary<Collider, HashSet<Collider>> ();

		static IEnumerable<Collider> Colliders () => Engine.Active ().Select (o => o.GetComponent<Collider> ()).Where (c => c != null);

		public static bool Raycast (Ray ray, out RaycastHit hitInfo) => Raycast (ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			direction = direction.normalized;
			hitInfo = new RaycastHit {
				collider = Colliders ().Select (c => (c, at: c.Enter (origin, direction, maxDistance)))
					.Where (h => h.at >= 0).OrderBy (h => h.at).Select (h => h.c).FirstOrDefault ()
			};
			return hitInfo.collider != null;
		}

		internal static void Clear () => touching.Clear ();

		/// <summary>Sends each body's scripts the trigger and collision messages of this frame.</summary>
		internal static void Contacts ()
		{
			var colliders = Colliders ().ToList ();
			foreach (var own in colliders.Where (c => c.GetComponent<Rigidbody> () != null)) {
				var now = colliders.Where (c => c != own && c.Overlaps (own)).ToHashSet ();
				touching.TryGetValue (own, out var before);
				before = before ?? new HashSet<Collider> ();
				touching[own] = now;
				var scripts = own.gameObject.components.OfType<MonoBehaviour> ().ToList ();
				foreach (var other in now.Except (before))
					foreach (var script in scripts)
						if (other.isTrigger)
							script.Send ("OnTriggerEnter", other);
						else
							script.Send ("OnCollisionEnter", new Collision { collider = other });
				foreach (var other in before.Except (now).Where (c => c.isTrigger))
					foreach (var script in scripts)
						script.Send ("OnTriggerExit", other);
			}
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectsWithTag ("MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null);

		/// <summary>From the camera's position moved by the point's x and y, one unit a pixel, along its forward.</summary>
		public Ray ScreenPointToRay (Vector3 position) => new Ray (transform.position + new Vector3 (position.x, position.y, 0), transform.forward);
	}
}
