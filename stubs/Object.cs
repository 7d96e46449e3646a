// Stand-in for the Unity engine: objects, game objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	internal bool destroyed;
	public virtual string name { get; set; }

	// A destroyed object compares equal to null, as Unity's do.
	static bool Gone(Object o) => (object)o == null || o.destroyed;
	public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => !Gone(o);
	public override bool Equals(object other) => ReferenceEquals(this, other);
	public override int GetHashCode() => base.GetHashCode();

	/// <summary>
	/// The original is cast to GameObject, so passing a component throws here, unlike Unity, which
	/// clones the component's object and returns the matching component.
	/// </summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
		Host.Clone((GameObject)original, position, rotation);

	/// <summary>Takes effect at the end of the frame, or of the fixed step it is called in.</summary>
	public static void Destroy(Object obj) {
		if (obj != null) Host.doomed.Add(obj);
	}

	public static void DontDestroyOnLoad(Object target) {
		((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	internal Object Copy() => (Object)MemberwiseClone();
}

public sealed class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();
	internal bool prefab, kept;
	public string tag = "Untagged";
	public int layer;
	public bool activeSelf { get; internal set; } = true;
	public Transform transform { get; }

	public GameObject(string name) {
		this.name = name;
		transform = new Transform();
		Attach(transform);
		Host.objects.Add(this);
	}

	internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public void SetActive(bool value) {
		bool was = activeInHierarchy;
		activeSelf = value;
		if (prefab || was == activeInHierarchy) return;
		if (value) Host.Activated(this);
		else Host.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
	}

	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public Camera camera => GetComponent<Camera>();

	public static GameObject Find(string name) => Host.Objects.FirstOrDefault(o => o.name == name);

	/// <summary>Host-side: the component gets Awake and OnEnable at the start of the next frame.</summary>
	public T AddComponent<T>() where T : Component, new() {
		T c = new T();
		Attach(c);
		// Unlike Unity, which runs Awake (and OnEnable when enabled) before AddComponent returns
		// on an active object.
		c.pending = true;
		return c;
	}

	internal void Attach(Component c) {
		c.go = this;
		components.Add(c);
	}
}

public class Component : Object {
	internal GameObject go;
	internal bool awoken, pending;

	public GameObject gameObject => go;
	public Transform transform => go.transform;
	public override string name { get => go.name; set => go.name = value; }
	public string tag => go.tag;

	public T GetComponent<T>() where T : Component => go.GetComponent<T>();

	/// <summary>This object's and its active children's.</summary>
	public T[] GetComponentsInChildren<T>() where T : Component =>
		go.components.OfType<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf)
			.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public AudioSource audio => GetComponent<AudioSource>();
	public GUIText guiText => GetComponent<GUIText>();
	public Renderer renderer => GetComponent<Renderer>();
	public Camera camera => GetComponent<Camera>();

	/// <summary>What the engine itself does when the component wakes (playOnAwake).</summary>
	internal virtual void OnAwake() { }
	/// <summary>Makes the clone's own copy of state that must not be shared.</summary>
	internal virtual void OnCloned() { }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
	public void StartCoroutine(string methodName) => Host.Run(this, (IEnumerator)Host.Invoke(this, methodName));
}

public sealed class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute {
	/// <summary>
	/// The required type is ignored, so no component is added, unlike Unity, which adds the
	/// required component along with the script.
	/// </summary>
	public RequireComponent(Type requiredComponent) { }
}

}
