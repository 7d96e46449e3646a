// Stand-in for the Unity engine: cameras, colliders, raycasts and plain bodies (spheres and boxes,
// no bounce, no gravity of their own).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Camera : Behaviour {
	public bool orthographic;
	public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
	public float aspect => (float)Screen.width / Screen.height;

	/// <summary>The first active, enabled camera tagged MainCamera, looked up at each call.</summary>
	public static Camera main => Host.All<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

	/// <summary>Half the view's height at one unit of depth (or at any depth, when orthographic).</summary>
	float HalfHeight => orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360);

	public Ray ScreenPointToRay(Vector3 position) {
		var view = new Vector3((position.x / Screen.width * 2 - 1) * HalfHeight * aspect, (position.y / Screen.height * 2 - 1) * HalfHeight, 1);
		if (orthographic) return new Ray(transform.position + transform.rotation * new Vector3(view.x, view.y, nearClipPlane), transform.forward);
		Vector3 direction = transform.rotation * view;
		return new Ray(transform.position + direction * nearClipPlane, direction);
	}

	/// <summary>Host-side: where a world point shows on the screen, with its depth in z.</summary>
	public Vector3 WorldToScreenPoint(Vector3 position) {
		Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
		float depth = orthographic ? 1 : local.z;
		return new Vector3((local.x / (depth * HalfHeight * aspect) + 1) / 2 * Screen.width,
			(local.y / (depth * HalfHeight) + 1) / 2 * Screen.height, local.z);
	}

	internal bool Sees(Vector3 position) {
		Vector3 p = WorldToScreenPoint(position);
		return p.z >= nearClipPlane && p.z <= farClipPlane && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}
}

public abstract class Collider : Component {
	public Vector3 center;

	/// <summary>A collider scaled to nothing on some axis has no size, and nothing meets it.</summary>
	internal bool HasSize {
		get { Vector3 s = transform.lossyScale; return s.x != 0 && s.y != 0 && s.z != 0; }
	}

	/// <summary>Where a ray from outside enters the collider.</summary>
	internal abstract bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit);
}

public class SphereCollider : Collider {
	public float radius = 0.5f;

	internal Vector3 WorldCenter => transform.TransformPoint(center);
	internal float WorldRadius {
		get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
	}

	internal override bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit) {
		hit = new RaycastHit { collider = this };
		Vector3 offset = origin - WorldCenter;
		float b = Vector3.Dot(offset, direction), c = offset.sqrMagnitude - WorldRadius * WorldRadius;
		if (c < 0 || b * b - c < 0) return false;
		hit.distance = -b - (float)Math.Sqrt(b * b - c);
		hit.point = origin + direction * hit.distance;
		hit.normal = (hit.point - WorldCenter).normalized;
		return hit.distance >= 0;
	}
}

public class BoxCollider : Collider {
	public Vector3 size = new Vector3(1, 1, 1);

	internal Vector3 ToLocal(Vector3 point) => transform.InverseTransformPoint(point) - center;

	internal override bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit) {
		hit = new RaycastHit { collider = this };
		// In the box's own space the ray keeps its parameter, so the distance along it stays the same.
		Vector3 o = ToLocal(origin), d = Vector3.Divide(Quaternion.Inverse(transform.rotation) * direction, transform.lossyScale);
		float near = float.NegativeInfinity, far = float.PositiveInfinity;
		int axis = 0;
		bool inside = true;
		for (int i = 0; i < 3; i++) {
			float half = size[i] / 2;
			inside &= Math.Abs(o[i]) < half;
			if (Math.Abs(d[i]) < 1e-9f) {
				if (Math.Abs(o[i]) > half) return false;
				continue;
			}
			float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
			if (t1 > t2) (t1, t2) = (t2, t1);
			if (t1 > near) { near = t1; axis = i; }
			far = Math.Min(far, t2);
		}
		if (inside || near > far || near < 0) return false;
		var normal = new Vector3(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0) * (d[axis] > 0 ? -1 : 1);
		hit.distance = near;
		hit.point = origin + direction * near;
		hit.normal = (transform.rotation * Vector3.Divide(normal, transform.lossyScale)).normalized;
		return true;
	}

	internal Vector3[] Corners() {
		var corners = new Vector3[8];
		for (int i = 0; i < 8; i++)
			corners[i] = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
		return corners;
	}
}

public class Rigidbody : Component {
	public float mass = 1;
	public Vector3 velocity;
	public bool isKinematic;

	public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
		// Unlike Unity, where forces leave a kinematic body alone, this changes velocity even when
		// isKinematic is set.
		switch (mode) {
			case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
			case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
			case ForceMode.Impulse: velocity += force / mass; break;
			case ForceMode.VelocityChange: velocity += force; break;
		}
	}
}

public class Collision {
	public Transform transform { get; }
	public GameObject gameObject => transform.gameObject;
	internal Collision(Transform other) { transform = other; }
}

public static class Physics {
	public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
		Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

	/// <summary>The nearest hit among colliders on the mask's layers; one the ray starts inside is passed over.</summary>
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1) {
		hitInfo = new RaycastHit { distance = maxDistance };
		direction = direction.normalized;
		bool found = false;
		// The default mask of -1 also lets rays hit layer 2. Unity's default,
		// Physics.DefaultRaycastLayers, leaves out the Ignore Raycast layer.
		foreach (var c in Host.All<Collider>())
			if ((layerMask & 1 << c.gameObject.layer) != 0 && c.HasSize && c.Cast(origin, direction, out var hit) && hit.distance <= hitInfo.distance) {
				hitInfo = hit;
				found = true;
			}
		if (!found) hitInfo = new RaycastHit();
		return found;
	}

	/// <summary>One fixed step: bodies move, then new overlaps call OnCollisionEnter on both objects.</summary>
	internal static void Step() {
		// Bodies move only by their velocity and Physics.gravity is never applied. Unity adds
		// gravity to every non-kinematic body whose useGravity is set, and useGravity is on by
		// default.
		foreach (var body in Host.All<Rigidbody>().Where(b => !b.isKinematic))
			body.transform.position += body.velocity * Time.fixedDeltaTime;
		var colliders = Host.All<Collider>().Where(c => c.HasSize).ToArray();
		var now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < colliders.Length; i++)
			for (int j = i + 1; j < colliders.Length; j++) {
				Collider a = colliders[i], b = colliders[j];
				// Any overlap between colliders on different bodies sends OnCollisionEnter here,
				// even when the only body in the pair is kinematic. Unity sends it only when the
				// pair includes a non-kinematic Rigidbody, and it also pushes the pair apart.
				if (BodyOf(a) == BodyOf(b) || !Overlap(a, b)) continue;
				now.Add((a, b));
				if (touching.Contains((a, b))) continue;
				Host.SendTo(a.gameObject, "OnCollisionEnter", new Collision(b.transform));
				Host.SendTo(b.gameObject, "OnCollisionEnter", new Collision(a.transform));
			}
		touching = now;
	}

	static Rigidbody BodyOf(Collider c) {
		for (Transform t = c.transform; t != null; t = t.parent)
			if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
		return null;
	}

	static bool Overlap(Collider a, Collider b) {
		if (a is BoxCollider && b is SphereCollider) (a, b) = (b, a);
		if (a is SphereCollider s && b is SphereCollider t)
			return Vector3.Distance(s.WorldCenter, t.WorldCenter) < s.WorldRadius + t.WorldRadius;
		if (a is SphereCollider sphere && b is BoxCollider box) {
			Vector3 local = box.ToLocal(sphere.WorldCenter), half = box.size / 2;
			var nearest = new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
			return Vector3.Distance(box.transform.TransformPoint(nearest + box.center), sphere.WorldCenter) < sphere.WorldRadius;
		}
		Vector3[] p = ((BoxCollider)a).Corners(), q = ((BoxCollider)b).Corners();
		for (int i = 0; i < 3; i++)
			if (p.Max(v => v[i]) <= q.Min(v => v[i]) || q.Max(v => v[i]) <= p.Min(v => v[i])) return false;
		return true;
	}
}

}
