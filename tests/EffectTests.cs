/*
 * Checks effect and mover components only by what they leave behind. Finished particle bursts and
 * one-shot sounds destroy or deactivate their objects, a parent with no children goes, and a
 * GUIText label takes a given colour. A thread-fix component restarts particle systems one frame
 * late, and several movers turn, spin or travel by set amounts. Every test starts with Host.Reset,
 * builds its objects with Scenes.Make and AddComponent, then advances with Game.Run or Host.Frame
 * before asserting.
 */
using UnityEngine;
using Xunit;

public class EffectTests {
	/// <summary>
	/// Builds a non-looping particle system of duration 1 with an auto-destruct component.
	/// onlyDeactivate decides whether the finished burst is expected to stay as an inactive object
	/// instead of being destroyed.
	/// </summary>
	static GameObject Burst(string name, bool onlyDeactivate) {
		var burst = Scenes.Make(name);
		var particles = burst.AddComponent<ParticleSystem>();
		(particles.loop, particles.duration) = (false, 1);
		burst.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = onlyDeactivate;
		return burst;
	}

	[Fact]
	public void FinishedEffectsAndSoundsGoAndLabelsTakeTheirColour() {
		Host.Reset();
		var removed = Burst("Removed", false);
		var deactivated = Burst("Deactivated", true);
		var sound = Scenes.Make("Sound");
		sound.AddComponent<AudioSource>().clipLength = 1;
		sound.AddComponent<PlayOneShot>();
		var childless = Scenes.Make("Childless");
		childless.AddComponent<CFX_AutodestructWhenNoChildren>();
		var parent = Scenes.Make("Parent");
		Scenes.Make("Child", default, parent.transform);
		parent.AddComponent<CFX_AutodestructWhenNoChildren>();
		var label = Scenes.Make("Label");
		label.AddComponent<GUIText>();
		label.AddComponent<GUIText_Color>().labelColor = new Color(1, 0.5f, 0, 1);
		// 0.9 stays under the duration and clip length of 1, so both bursts and the sound must
		// still exist. The childless parent is already gone, while Child keeps Parent alive.
		Game.Run(0.9f);
		Assert.True(removed && deactivated.activeSelf && sound && parent);
		Assert.False(childless);
		// Only the green channel is checked; it must carry the 0.5 given to labelColor.
		Assert.Equal(0.5f, label.GetComponent<GUIText>().material.color.g);
		// The total now reaches 1.9, past the 1 of duration and clip length. The plain burst and
		// the sound must be destroyed, while the OnlyDeactivate burst still exists but is
		// inactive.
		Game.Run(1);
		Assert.False(removed || sound);
		Assert.True(deactivated);
		Assert.False(deactivated.activeSelf);
	}

	[Fact]
	public void ShurikenThreadFixRestartsItsSystemsOneFrameLate() {
		Host.Reset();
		var effect = Scenes.Make("Effect");
		var root = effect.AddComponent<ParticleSystem>();
		var child = Scenes.Make("Sparks", default, effect.transform).AddComponent<ParticleSystem>();
		effect.AddComponent<CFX_ShurikenThreadFix>();
		(root.loop, root.playOnAwake, child.loop, child.playOnAwake) = (false, false, false, false);
		// Both systems have loop and playOnAwake turned off, so any emission seen later comes from
		// CFX_ShurikenThreadFix. After the first frame nothing emits and the root holds no
		// particles.
		Host.Frame();
		Assert.False(root.enableEmission || child.enableEmission || root.IsAlive());
		Host.Frame();
		// IsAlive(false) checks each system without its children, so root and child are each shown
		// alive on their own after the second frame.
		Assert.True(root.enableEmission && child.enableEmission && root.IsAlive(false) && child.IsAlive(false));
	}

	[Fact]
	public void MoversTurnSpinAndWanderAsTheirCommentsSay() {
		Host.Reset();
		var turner = Scenes.Make("Turner").AddComponent<CFX_AutoRotate>();
		turner.rotation = new Vector3(0, 100, 0);
		var pointed = Scenes.Make("Pointed").AddComponent<CFX_Demo_RandomDir>();
		(pointed.min, pointed.max) = (new Vector3(0, 90, 0), new Vector3(0, 90, 0));
		var wanderer = Scenes.Make("Wanderer").AddComponent<CFX_Demo_RandomDirectionTranslate>();
		var orbit = Scenes.Make("Orbit", new Vector3(10, 0, 0)).AddComponent<CFX_Demo_RotateCamera>();
		orbit.rotationCenter = Scenes.Make("Center").transform;
		var preload = Scenes.Make("Preload").AddComponent<PreloadContent>();
		var moon = Scenes.Make("Moon").AddComponent<MoonRotation>();
		moon.speed = 100;
		var platform = Scenes.Make("Platform", new Vector3(3, 2, 1)).AddComponent<PlatformFlying>();
		Game.Run(0.9f);
		// 100 per unit of time for 0.9 gives about 90 degrees about y, which turns forward from +z
		// to +x. Precision 1 allows the shortfall.
		Assert.Equal(1, turner.transform.forward.x, 1);
		// min and max are both (0, 90, 0), so the random pick can only be that turn, and forward
		// must be +x to three places.
		Assert.Equal(1, pointed.transform.forward.x, 3);
		// The wanderer must stay on the z axis. Its z may reach at most 30 × 0.9 = 27 over the
		// run.
		Assert.Equal((0, 0), (wanderer.transform.position.x, wanderer.transform.position.y));
		Assert.InRange(wanderer.transform.position.z, 0, 30 * 0.9f);
		// The orbit starts at (10, 0, 0) around a centre at the origin. Its distance must stay 10,
		// and a z between -6 and -3 shows how far it has swung.
		Assert.Equal(10, Vector3.Distance(orbit.transform.position, Vector3.zero), 3);
		Assert.InRange(orbit.transform.position.z, -6, -3);
		Assert.Equal(1, (preload.transform.rotation * Vector3.up).x, 1);
		Assert.Equal(-1, (moon.transform.rotation * Vector3.up).x, 1);
		// The platform keeps its x of 3 and z of 1 and may only move in y, within half a unit of
		// its start at 2.
		Assert.Equal((3, 1), (platform.transform.position.x, platform.transform.position.z));
		Assert.InRange(platform.transform.position.y, 1.5f, 2.5f);
	}
}
