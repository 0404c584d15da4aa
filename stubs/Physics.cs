// Stand-in for the Unity engine (UnityEngine): plain physics on axis-aligned boxes, and the camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The axis-aligned box around the transformed collider.</summary>
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			// Colliders are reduced to world-axis-aligned boxes around their eight corners, so a
			// rotated box collides as its larger bounding box, unlike Unity's oriented boxes.
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
			return true;
		}
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;

		/// <summary>A ray along the wheel's down meets a solid collider of another tree.</summary>
		public bool isGrounded
		{
			get
			{
				RaycastHit hit;
				return Physics.Cast(new Ray(transform.position, -transform.up), out hit, radius + suspensionDistance, -1, transform.root);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public bool isKinematic;
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		public void AddRelativeTorque(Vector3 torque) { angularVelocity += transform.TransformDirection(torque) / mass * Time.fixedDeltaTime; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		internal static HashSet<string> overlaps = new HashSet<string>();

		public static bool Raycast(Vector3 origin, Vector3 direction)
		{
			RaycastHit hit;
			// A mask of -1 also hits the Ignore Raycast layer, which Unity's default mask leaves
			// out.
			return Cast(new Ray(origin, direction), out hit, float.MaxValue, -1, null);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			return Cast(new Ray(origin, direction), out hit, distance, -1, null);
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			return Cast(ray, out hit, distance, layerMask, null);
		}

		static List<Collider> Colliders()
		{
			return Scene.Find(typeof(Collider)).ConvertAll(o => (Collider)o).FindAll(c => c.enabled);
		}

		/// <summary>The nearest box the ray meets, skipping boxes that hold its start; with solidOutside, only solid boxes of other trees.</summary>
		internal static bool Cast(Ray ray, out RaycastHit hit, float distance, int layerMask, Transform solidOutside)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders()) {
				Vector3 min, max;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Bounds(out min, out max)) continue;
				if (solidOutside != null && (c.isTrigger || c.transform.root == solidOutside)) continue;
				float t = Enter(ray, min, max);
				if (t >= 0 && t <= distance && t < hit.distance) hit = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
			}
			return hit.collider != null;
		}

		/// <summary>Slab test: how far along the ray it enters the box, -1 if it misses or starts inside.</summary>
		static float Enter(Ray ray, Vector3 min, Vector3 max)
		{
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-8f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near > far || near < 0 ? -1 : near;
		}

		/// <summary>One fixed step: bodies move, are pushed out of solid boxes, and new trigger overlaps are sent.</summary>
		internal static void Step()
		{
			List<Collider> all = Colliders();
			// Bodies keep their velocity with no gravity or drag, where Unity applies gravity to a
			// non-kinematic Rigidbody by default.
			foreach (Object o in Scene.Find(typeof(Rigidbody))) {
				Rigidbody rb = (Rigidbody)o;
				if (rb.isKinematic) continue;
				float dt = Time.fixedDeltaTime, turn = rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg;
				rb.transform.position += rb.velocity * dt;
				if (turn > 0) rb.transform.rotation = Quaternion.AngleAxis(turn, rb.angularVelocity) * rb.transform.rotation;
				foreach (Collider own in rb.GetComponentsInChildren<Collider>()) {
					if (own.enabled && !own.isTrigger) foreach (Collider other in all) PushOut(rb, own, other);
				}
			}
			// Only OnTriggerEnter is sent, with a collider argument; Unity also sends
			// OnTriggerStay and OnTriggerExit.
			HashSet<string> now = new HashSet<string>();
			foreach (Collider a in all) {
				if (a.transform.root.GetComponentInChildren<Rigidbody>() == null) continue;
				foreach (Collider b in all) {
					if (a.transform.root == b.transform.root || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
					string key = Math.Min(a.GetHashCode(), b.GetHashCode()) + ":" + Math.Max(a.GetHashCode(), b.GetHashCode());
					if (!now.Add(key) || overlaps.Contains(key)) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			}
			overlaps = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			if (!a.Bounds(out amin, out amax) || !b.Bounds(out bmin, out bmax)) return false;
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		/// <summary>Moves the body out along the axis of least overlap and drops its velocity into the box.</summary>
		static void PushOut(Rigidbody rb, Collider own, Collider other)
		{
			Vector3 amin, amax, bmin, bmax;
			if (other.isTrigger || other.transform.root == rb.transform.root || !Overlap(own, other)) return;
			own.Bounds(out amin, out amax);
			other.Bounds(out bmin, out bmax);
			Vector3[] pushes = {
				new Vector3(bmax.x - amin.x, 0, 0), new Vector3(bmin.x - amax.x, 0, 0),
				new Vector3(0, bmax.y - amin.y, 0), new Vector3(0, bmin.y - amax.y, 0),
				new Vector3(0, 0, bmax.z - amin.z), new Vector3(0, 0, bmin.z - amax.z) };
			Vector3 push = pushes[0];
			foreach (Vector3 p in pushes) if (p.magnitude < push.magnitude) push = p;
			rb.transform.position += push;
			if (Vector3.Dot(rb.velocity, push) < 0) rb.velocity -= Vector3.Project(rb.velocity, push);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { return Array.Find(Object.FindObjectsOfType<Camera>(), c => c.enabled && c.tag == "MainCamera"); }
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			return new Vector3(
				(d.x / d.z / (TanHalf * aspect) + 1) * Screen.width / 2,
				(d.y / d.z / TanHalf + 1) * Screen.height / 2,
				d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			return transform.position + transform.rotation * (Direction(point) * point.z);
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray(transform.position, transform.rotation * Direction(point));
		}

		/// <summary>The camera-space point at depth 1 behind a screen point.</summary>
		Vector3 Direction(Vector3 point)
		{
			return new Vector3(
				(point.x * 2 / Screen.width - 1) * TanHalf * aspect,
				(point.y * 2 / Screen.height - 1) * TanHalf,
				1);
		}
	}
}
