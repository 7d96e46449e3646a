// Stand-in for the Unity engine: the host's side (the world, its frames, scenes, prefabs and cloning),
// time, saved settings, levels and debug output. One world per process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

public static class Host {
	internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float until; public int frame; }

	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<Routine> routines = new List<Routine>();
	internal static readonly List<Object> doomed = new List<Object>();
	static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
	static Dictionary<FieldInfo, object> initialStatics;
	static int frame;
	static float owedTime;
	static int levelToLoad = -1;
	internal static AsyncOperation loading;

	/// <summary>The build's scene list: the builder of each index.</summary>
	public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

	/// <summary>The active scene objects, in the order they were made.</summary>
	public static GameObject[] Objects => objects.Where(o => !o.prefab && o.activeInHierarchy).ToArray();

	internal static T[] All<T>() where T : Component => Objects.SelectMany(o => o.components.OfType<T>()).ToArray();

	/// <summary>A new play session: an empty world, default settings and time, and the scripts' statics as
	/// they were at the first reset, as Unity's domain reload leaves them.</summary>
	public static void Reset() {
		initialStatics ??= ScriptStatics().ToDictionary(f => f, f => f.GetValue(null));
		foreach (var pair in initialStatics) pair.Key.SetValue(null, pair.Value);
		foreach (var o in objects.ToArray()) Remove(o);
		routines.Clear();
		doomed.Clear();
		Scenes.Clear();
		Physics.touching.Clear();
		levelToLoad = -1;
		loading = null;
		owedTime = 0;
		Time.time = Time.deltaTime = 0;
		Time.timeScale = 1;
		Application.loadedLevel = 0;
		Screen.width = 1280;
		Screen.height = 720;
		Input.touchStage = 0;
		AudioListener.volume = 1;
		PlayerPrefs.DeleteAll();
	}

	static IEnumerable<FieldInfo> ScriptStatics() {
		bool game(Assembly a) => a.GetName().Name == "UnityEngine" || a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine");
		return AppDomain.CurrentDomain.GetAssemblies().Where(game)
			.SelectMany(a => a.GetReferencedAssemblies().Select(Assembly.Load).Append(a)).Where(game).Distinct()
			.SelectMany(a => a.GetTypes())
			.Where(t => t.Namespace == null && !t.IsDefined(typeof(CompilerGeneratedAttribute), false))
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
	}

	/// <summary>Takes the object out of the scene as a prefab: it gets no calls and level loads keep it.</summary>
	public static GameObject Prefab(GameObject original) {
		original.prefab = true;
		foreach (Transform child in original.transform.children) Prefab(child.gameObject);
		return original;
	}

	/// <summary>Touches a screen point: Began in the next frame, Ended in the one after, then gone.</summary>
	public static void Touch(Vector3 screenPoint) {
		Input.mousePosition = screenPoint;
		Input.touchStage = 1;
	}

	/// <summary>Runs one frame of dt seconds.</summary>
	public static void Frame(float dt = 1f / 30) {
		frame++;
		Time.deltaTime = dt * Time.timeScale;
		Time.time += Time.deltaTime;
		Input.NextFrame();
		foreach (var c in objects.Where(o => !o.prefab).SelectMany(o => o.components).Where(c => c.pending).ToArray()) {
			c.pending = false;
			if (c.gameObject.activeInHierarchy) Awaken(c);
		}
		Send("Start");
		for (owedTime += Time.deltaTime; owedTime >= Time.fixedDeltaTime; owedTime -= Time.fixedDeltaTime) {
			Send("FixedUpdate");
			Physics.Step();
			RemoveDoomed();
		}
		Send("Update");
		foreach (var r in routines.ToArray()) {
			if (r.owner.destroyed) routines.Remove(r);
			else if (r.frame != frame && Time.time >= r.until && !Step(r)) routines.Remove(r);
		}
		Send("LateUpdate");
		foreach (var r in All<Renderer>()) r.CheckVisible();
		Send("OnGUI");
		RemoveDoomed();
		var operation = loading;
		if (operation != null && operation.progress < 0.9f) operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
		else if (operation != null && Load(operation.level)) (operation.isDone, operation.progress) = (true, 1);
		if (levelToLoad >= 0) Load(levelToLoad);
		levelToLoad = -1;
	}

	/// <summary>Destroys take effect at the end of the frame, or of the fixed step they were called in, so
	/// that a removed body gets no further step.</summary>
	static void RemoveDoomed() {
		foreach (var o in doomed.ToArray()) Remove(o);
		doomed.Clear();
	}

	internal static void LoadLevel(int index) => levelToLoad = index;

	static bool Load(int index) {
		loading = null;
		if (!Scenes.TryGetValue(index, out var build)) {
			Console.WriteLine($"Level {index} is not in the build; nothing loads");
			return false;
		}
		foreach (var o in objects.Where(o => o.transform.parent == null && !o.prefab && !o.kept).ToArray()) Remove(o);
		Application.loadedLevel = index;
		build();
		return true;
	}

	/// <summary>Calls the message on every script that is ready for it, starting it first.</summary>
	static void Send(string message) {
		foreach (var b in All<MonoBehaviour>()) {
			if (!Ready(b)) continue;
			if (!b.started) {
				b.started = true;
				if (Invoke(b, "Start") is IEnumerator routine) Run(b, routine);
			}
			if (message != "Start" && Ready(b)) Invoke(b, message);
		}
	}

	static bool Ready(MonoBehaviour b) => b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

	internal static void SendTo(GameObject target, string message, params object[] args) {
		foreach (var b in target.components.OfType<MonoBehaviour>().ToArray()) if (Ready(b)) Invoke(b, message, args);
	}

	internal static object Invoke(MonoBehaviour b, string name, params object[] args) {
		var key = (b.GetType(), name);
		if (!methods.TryGetValue(key, out var m))
			methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	static void Awaken(Component c) {
		c.awoken = true;
		c.OnAwake();
		if (c is MonoBehaviour b) {
			Invoke(b, "Awake");
			if (b.enabled) Invoke(b, "OnEnable");
		}
	}

	/// <summary>The object has just become active: Awake what never woke, OnEnable the rest.</summary>
	internal static void Activated(GameObject o) {
		foreach (var c in o.components.ToArray()) {
			if (c.pending) continue;
			if (!c.awoken) Awaken(c);
			else if (c is MonoBehaviour b && b.enabled) Invoke(b, "OnEnable");
		}
		foreach (var child in o.transform.children.ToArray()) if (child.gameObject.activeSelf) Activated(child.gameObject);
	}

	internal static void Run(MonoBehaviour owner, IEnumerator body) {
		var r = new Routine { owner = owner, body = body };
		if (Step(r)) routines.Add(r);
	}

	static bool Step(Routine r) {
		if (!r.body.MoveNext()) return false;
		r.frame = frame;
		r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		return true;
	}

	static void Remove(Object o) {
		if (o.destroyed) return;
		o.destroyed = true;
		if (o is GameObject g) {
			foreach (var child in g.transform.children.ToArray()) Remove(child.gameObject);
			foreach (var c in g.components) c.destroyed = true;
			g.transform.parent?.children.Remove(g.transform);
			objects.Remove(g);
		} else if (o is Component c) {
			c.gameObject.components.Remove(c);
		}
	}

	/// <summary>Clones the whole hierarchy; references into it point at the clone's own parts.</summary>
	internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation) {
		var map = new Dictionary<Object, Object>();
		GameObject root = Copy(original, null, map);
		root.name += "(Clone)";
		root.transform.localPosition = position;
		root.transform.localRotation = rotation;
		foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
		if (root.activeSelf) Activated(root);
		return root;
	}

	static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
		var o = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
		map[original] = o;
		map[original.transform] = o.transform;
		o.transform.localPosition = original.transform.localPosition;
		o.transform.localRotation = original.transform.localRotation;
		o.transform.localScale = original.transform.localScale;
		parent?.Adopt(o.transform);
		foreach (var c in original.components.Where(c => !(c is Transform))) {
			var copy = (Component)c.Copy();
			copy.awoken = copy.pending = false;
			if (copy is MonoBehaviour b) b.started = false;
			copy.OnCloned();
			o.Attach(copy);
			map[c] = copy;
		}
		foreach (var child in original.transform.children) Copy(child.gameObject, o.transform, map);
		return o;
	}

	static void Remap(Component c, Dictionary<Object, Object> map) {
		for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				object value = f.GetValue(c);
				if (value is Object o && map.TryGetValue(o, out var clone)) f.SetValue(c, clone);
				else if (value is Object[] list && list.Any(e => (object)e != null && map.ContainsKey(e))) {
					var copy = (Object[])list.Clone();
					for (int i = 0; i < copy.Length; i++)
						if ((object)copy[i] != null && map.TryGetValue(copy[i], out clone)) copy[i] = clone;
					f.SetValue(c, copy);
				}
			}
	}
}

public static class Time {
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
	public static float timeScale { get; set; } = 1;
	/// <summary>
	/// Fixed at 0.02 seconds and read-only here, whereas Unity lets scripts set Time.fixedDeltaTime
	/// (0.02 is its default).
	/// </summary>
	public static float fixedDeltaTime => 0.02f;
}

public static class Debug {
	/// <summary>
	/// Writes only to standard output, whereas Unity's Debug.Log sends the message to its own
	/// console and log.
	/// </summary>
	public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs {
	/// <summary>
	/// Only ints are kept, and only in memory, so they are gone when the process ends; Unity stores
	/// PlayerPrefs persistently across runs.
	/// </summary>
	static readonly Dictionary<string, int> values = new Dictionary<string, int>();
	public static bool HasKey(string key) => values.ContainsKey(key);
	public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
	public static void SetInt(string key, int value) => values[key] = value;
	/// <summary>Host-side.</summary>
	public static void DeleteAll() => values.Clear();
}

public class AsyncOperation {
	internal int level;
	public float progress { get; internal set; }
	public bool isDone { get; internal set; }
}

public static class Application {
	public static int loadedLevel { get; internal set; }
	/// <summary>
	/// Gives Russian for a Russian UI culture and English for every other, while Unity reports the
	/// device language from a much longer list.
	/// </summary>
	public static SystemLanguage systemLanguage =>
		CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;

	/// <summary>Loads at the end of the frame.</summary>
	public static void LoadLevel(int index) => Host.LoadLevel(index);
	/// <summary>Progress rises over a few frames to 0.9, then the level loads.</summary>
	public static AsyncOperation LoadLevelAsync(int index) => Host.loading = new AsyncOperation { level = index };
	/// <summary>
	/// Only prints the address, whereas Unity opens it with the system's handler.
	/// </summary>
	public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
}

}
