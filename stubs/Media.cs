// Stand-in for the Unity engine: renderers and their visibility, materials, text, sound and particles.
// Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Texture2D : Object { }

public class Material {
	readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
	public Color color;
	public void SetTexture(string name, Texture2D texture) => textures[name] = texture;
	public Texture2D GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
	internal Material Copy() {
		var copy = new Material { color = color };
		foreach (var pair in textures) copy.textures[pair.Key] = pair.Value;
		return copy;
	}
}

public class Renderer : Component {
	Material own;
	/// <summary>This renderer's own material.</summary>
	public Material material => own ??= new Material();
	public bool isVisible { get; private set; }

	/// <summary>Visible while the object's position is in an active, enabled camera's view.</summary>
	internal void CheckVisible() {
		bool visible = Host.All<Camera>().Any(c => c.enabled && c.Sees(transform.position));
		if (isVisible && !visible) Host.SendTo(gameObject, "OnBecameInvisible");
		isVisible = visible;
	}

	internal override void OnCloned() => own = own?.Copy();
}

public class GUIText : Behaviour {
	Material own;
	public Material material => own ??= new Material();
	internal override void OnCloned() => own = own?.Copy();
}

public class TextMesh : Component {
	public string text;
}

public class Animation : Behaviour { }

public class AudioSource : Behaviour {
	public bool playOnAwake = true;
	/// <summary>Host-side: the clip's length in seconds.</summary>
	public float clipLength;
	float playedAt = float.NegativeInfinity;

	public void Play() => playedAt = Time.time;
	public bool isPlaying => Time.time - playedAt < clipLength;
	internal override void OnAwake() { if (playOnAwake) Play(); }
}

public static class AudioListener {
	public static float volume = 1;
}

public class ParticleSystem : Component {
	public float duration = 5;
	public bool loop = true, playOnAwake = true, enableEmission = true;
	float playedAt = float.NegativeInfinity;

	ParticleSystem[] Children => GetComponentsInChildren<ParticleSystem>().Where(p => p != this).ToArray();

	public void Play(bool withChildren = true) {
		playedAt = Time.time;
		if (withChildren) foreach (var child in Children) child.Play(false);
	}

	/// <summary>True while looping, or for duration seconds after it last played.</summary>
	public bool IsAlive(bool withChildren = true) =>
		loop || Time.time - playedAt < duration || withChildren && Children.Any(child => child.IsAlive(false));

	internal override void OnAwake() { if (playOnAwake) Play(false); }
}

}
