// Stand-in for the Unity engine: the transform hierarchy (position, rotation and scale, no shear).
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component {
	Transform parentTransform;
	internal readonly List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);

	/// <summary>Setting it keeps the world position, rotation and scale.</summary>
	public Transform parent {
		get => parentTransform;
		set {
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			position = p;
			rotation = r;
			localScale = value == null ? s : Vector3.Divide(s, value.lossyScale);
		}
	}

	public int childCount => children.Count;
	public int GetChildCount() => childCount;

	public Vector3 position {
		get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
		set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
	}

	public Quaternion rotation {
		get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
		set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
	}

	/// <summary>
	/// Unlike Unity, where lossyScale is public, this stub keeps it internal.
	/// </summary>
	internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

	/// <summary>
	/// In this stub eulerAngles can only be set, unlike Unity, where it can also be read.
	/// </summary>
	public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
	public Vector3 forward => rotation * Vector3.forward;

	public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) {
		Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		if (relativeTo == Space.Self) localRotation = localRotation * q;
		else rotation = q * rotation;
	}

	public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		Quaternion q = Quaternion.AngleAxis(angle, axis);
		position = point + q * (position - point);
		rotation = q * rotation;
	}

	/// <summary>Moves along the object's own axes.</summary>
	public void Translate(Vector3 translation) => position += TransformDirection(translation);

	public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	internal Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);
	public Vector3 InverseTransformPoint(Vector3 point) =>
		Vector3.Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);

	/// <summary>Host-side cloning: joins a new child without moving it.</summary>
	internal void Adopt(Transform child) {
		child.parentTransform = this;
		children.Add(child);
	}
}

}
