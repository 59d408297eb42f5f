// Stand-in for Unity's physics (UnityEngine): Physics queries, Ray, RaycastHit, colliders, Rigidbody, ForceMode, Collision.
// No simulation: queries test enabled colliders' world bounds (mesh colliders their triangles), forces change velocities
// for one fixed step, bodies turn by their angular velocity, and contacts are delivered by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}

	public static class Physics
	{
		static IEnumerable<Collider> colliders()
		{
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.enabled) yield return c;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity)
		{
			hit = default;
			bool found = false;
			foreach (Collider c in colliders())
				if (c.Raycast(ray, out RaycastHit h, distance)) { hit = h; distance = h.distance; found = true; }
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity) => Raycast(new Ray(origin, direction), out hit, distance);

		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity)
		{
			List<RaycastHit> r = new List<RaycastHit>();
			foreach (Collider c in colliders()) if (c.Raycast(ray, out RaycastHit h, distance)) r.Add(h);
			return r.ToArray();
		}

		/// <summary>Colliders whose world bounds touch the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in colliders())
			{
				Bounds b = c.bounds;
				Vector3 mn = b.min, mx = b.max, p = position;
				for (int i = 0; i < 3; i++) p[i] = Math.Max(mn[i], Math.Min(mx[i], p[i]));
				if ((p - position).sqrMagnitude <= radius * radius) r.Add(c);
			}
			return r.ToArray();
		}
	}

	public class PhysicMaterial : Object { }

	public class Collider : Component
	{
		public bool enabled = true;
		public PhysicMaterial material;

		/// <summary>The Rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; }
				return null;
			}
		}

		/// <summary>The collider's box in its own space.</summary>
		protected virtual Bounds localBounds => new Bounds(Vector3.zero, Vector3.one);

		/// <summary>World-space axis-aligned box around the transformed local box.</summary>
		public virtual Bounds bounds
		{
			get
			{
				Bounds l = localBounds, b = default;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(l.Corner(i));
					if (i == 0) b = new Bounds(p, Vector3.zero); else b.Encapsulate(p);
				}
				return b;
			}
		}

		/// <summary>Hits the world bounds from outside, as Unity ignores a collider that holds the ray's origin.</summary>
		public virtual bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			Bounds b = bounds;
			Vector3 mn = b.min, mx = b.max;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-9f) { if (o < mn[i] || o > mx[i]) return false; continue; }
				float t0 = (mn[i] - o) / d, t1 = (mx[i] - o) / d;
				if (t0 > t1) (t0, t1) = (t1, t0);
				if (t0 > enter) { enter = t0; axis = i; }
				exit = Math.Min(exit, t1);
			}
			if (enter > exit || enter < 0 || enter > maxDistance) return false;
			Vector3 n = Vector3.zero;
			n[axis] = -Math.Sign(ray.direction[axis]);
			hit = makeHit(ray, enter, n);
			return true;
		}

		protected RaycastHit makeHit(Ray ray, float d, Vector3 normal) =>
			new RaycastHit { point = ray.GetPoint(d), normal = normal, distance = d, collider = this };
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		protected override Bounds localBounds => new Bounds(center, size);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * 2 * r);
			}
		}
	}

	public class MeshCollider : Collider
	{
		Mesh mesh;
		public bool convex;
		/// <summary>Until set, the mesh of this object's MeshFilter (Unity takes it when the collider is added).</summary>
		public Mesh sharedMesh
		{
			get { if (mesh == null) { MeshFilter f = GetComponent<MeshFilter>(); if (f != null) mesh = f.sharedMesh; } return mesh; }
			set { mesh = value; }
		}
		protected override Bounds localBounds => sharedMesh != null ? sharedMesh.bounds : base.localBounds;

		/// <summary>Nearest triangle hit (either side) of the mesh in world space.</summary>
		public override bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			Mesh m = sharedMesh;
			int[] t = m != null ? m.triangles : null;
			if (t == null || t.Length == 0) return base.Raycast(ray, out hit, maxDistance);
			hit = default;
			Vector3[] v = m.vertices;
			for (int i = 0; i < v.Length; i++) v[i] = transform.TransformPoint(v[i]);
			bool found = false;
			for (int k = 0; k + 2 < t.Length; k += 3)
			{
				Vector3 a = v[t[k]], e1 = v[t[k + 1]] - a, e2 = v[t[k + 2]] - a;
				Vector3 p = Vector3.Cross(ray.direction, e2);
				float det = Vector3.Dot(e1, p);
				if (Math.Abs(det) < 1e-12f) continue;
				Vector3 s = ray.origin - a, q = Vector3.Cross(s, e1);
				float u = Vector3.Dot(s, p) / det, w = Vector3.Dot(ray.direction, q) / det, d = Vector3.Dot(e2, q) / det;
				if (u < 0 || w < 0 || u + w > 1 || d < 0 || d > maxDistance) continue;
				Vector3 n = Vector3.Cross(e1, e2).normalized;
				hit = makeHit(ray, d, Vector3.Dot(n, ray.direction) > 0 ? -n : n);
				maxDistance = d;
				found = true;
			}
			return found;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	/// <summary>Holds its values; the host sets isGrounded.</summary>
	public class WheelCollider : Collider
	{
		public bool isGrounded;
		public float rpm, motorTorque, brakeTorque, radius = 0.5f, suspensionDistance = 0.3f;
		protected override Bounds localBounds => new Bounds(Vector3.zero, Vector3.one * 2 * radius);

		/// <summary>When grounded, the contact point one radius below the wheel's centre.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = default;
			if (isGrounded) hit.point = transform.position - transform.up * radius;
			return isGrounded;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>Holds its values; forces change velocity and angularVelocity for one fixed step; the body turns by its
	/// angular velocity (no position integration).</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;

		Vector3 change(Vector3 f, ForceMode mode)
		{
			if (isKinematic) return Vector3.zero;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) f *= Time.fixedDeltaTime;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) f /= mass;
			return f;
		}

		/// <summary>The physics step after FixedUpdate: turns each non-kinematic body by its angular velocity (radians a
		/// second) over the fixed step, then damps that by angularDrag. Nothing moves otherwise.</summary>
		internal static void Turn()
		{
			foreach (Rigidbody r in FindObjectsOfType<Rigidbody>()) if (!r.isKinematic) {
				float a = r.angularVelocity.magnitude;
				if (a > 0) r.transform.rotation = Quaternion.AngleAxis(a * Time.fixedDeltaTime * Mathf.Rad2Deg, r.angularVelocity / a) * r.transform.rotation;
				r.angularVelocity *= Math.Max(0, 1 - r.angularDrag * Time.fixedDeltaTime);
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += change(force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += change(torque, mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.rotation * torque, mode);
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddRelativeTorque(new Vector3(x, y, z), mode);

		/// <summary>Pushes away from the explosion (moved down by upwardsModifier), fading linearly to nothing at radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
		{
			Vector3 c = transform.TransformPoint(centerOfMass);
			float dist = (c - explosionPosition).magnitude;
			if (explosionRadius > 0 && dist > explosionRadius) return;
			float f = explosionRadius > 0 ? explosionForce * (1 - dist / explosionRadius) : explosionForce;
			AddForce((c - (explosionPosition - Vector3.up * upwardsModifier)).normalized * f, mode);
		}
	}

	/// <summary>A contact, filled in by the host.</summary>
	public class Collision
	{
		public Collider collider;
		public Vector3 impactForceSum, relativeVelocity;
		GameObject go;
		/// <summary>Unless set, the object of the collider's Rigidbody, else of the collider, as in Unity.</summary>
		public GameObject gameObject
		{
			get
			{
				if (go != null || collider == null) return go;
				Rigidbody r = collider.attachedRigidbody;
				return r != null ? r.gameObject : collider.gameObject;
			}
			set { go = value; }
		}
		public Transform transform => gameObject != null ? gameObject.transform : null;
	}
}
