// Stand-in for the Unity engine: vectors, rotations, maths helpers and the small value types.
using System;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => (float)Math.Sqrt(sqrMagnitude);
	public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
	public void Normalize() { this = normalized; }
	public void Scale(Vector3 scale) { this = Scale(this, scale); }

	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

	internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	/// <summary>a / b by component; a zero component of b gives 0 (a zero-scaled object has no inside).</summary>
	internal static Vector3 Divide(Vector3 a, Vector3 b) =>
		new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	internal static Vector3 Cross(Vector3 a, Vector3 b) =>
		new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	/// <summary>
	/// Any index other than 0 or 1 gives z here, while Unity's Vector3 indexer throws for indices
	/// outside 0 to 2.
	/// </summary>
	internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	/// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
	public static Quaternion Euler(float x, float y, float z) =>
		AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);

	public static Quaternion FromToRotation(Vector3 from, Vector3 to) {
		Vector3 f = from.normalized, t = to.normalized;
		if (f.sqrMagnitude == 0 || t.sqrMagnitude == 0) return identity;
		float d = Vector3.Dot(f, t);
		if (d < -0.999999f) {
			Vector3 axis = Vector3.Cross(new Vector3(1, 0, 0), f);
			if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, f);
			return AngleAxis(180, axis);
		}
		Vector3 c = Vector3.Cross(f, t);
		return Normalize(new Quaternion(c.x, c.y, c.z, 1 + d));
	}

	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp(t, 0, 1);
		float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
		return Normalize(new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t,
			a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}

	internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

	internal static Quaternion AngleAxis(float degrees, Vector3 axis) {
		double half = degrees * Math.PI / 360;
		Vector3 a = axis.normalized * (float)Math.Sin(half);
		return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(half));
	}

	static Quaternion Normalize(Quaternion q) {
		float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
	}
}

public static class Mathf {
	public static float Abs(float f) => Math.Abs(f);
	public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	public static float Round(float f) => (float)Math.Round(f);
}

public static class Random {
	static readonly System.Random source = new System.Random();
	/// <summary>Both ends can come out.</summary>
	public static float Range(float min, float max) => min + (max - min) * source.Next(0x1000001) / 0x1000000;
	/// <summary>The top is left out.</summary>
	public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit {
	public Vector3 point, normal;
	public float distance;
	public Collider collider;
	public Transform transform => collider == null ? null : collider.transform;
}

public struct LayerMask {
	public int value;
	public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public enum Space { World, Self }
public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
/// <summary>
/// Only two languages here, while Unity's SystemLanguage has entries for many more.
/// </summary>
public enum SystemLanguage { English, Russian }

}
