/*
 * Plays level 1, or the quiet level from World.QuietLevel, and checks the planet game. A falling
 * animal lands and is scored by per-continent codes, and a badly grounded animal dies. Ice cubes,
 * meteors and their spawner, mines against targets and ground, objects leaving the view, and the
 * final meteors and helpers are covered too. Helpers build objects with Scenes.Make and turn them
 * into prefabs with Host.Prefab, and tests place clones with fixed velocities so each path and
 * outcome is known. Both scenes start LevelPoints at 50, which the expected 45, 49, 55 and 60 all
 * build on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlanetTests {
	/// <summary>
	/// Reads the AnimalCondition on the grounded prefab held by the level's Animal. Tests change
	/// its codes before any landing clones it.
	/// </summary>
	static AnimalCondition GroundedPrefab() =>
		World.Find<AnimalFlyController>("Animal").OnGroundAnimal.GetComponent<AnimalCondition>();

	[Fact]
	public void FallingAnimalLandsOnAfricaAndIsScoredByIt() {
		World.Start(1);
		Game.Run(0.2f);
		Assert.Equal(1, Globals.IP.childCount);
		while (GameObject.Find("Animal") != null && Time.time < 10) Host.Frame();
		var grounded = World.Find<AnimalCondition>("GroundedAnimal(Clone)");
		Assert.Equal("Africa", grounded.Continent);
		Assert.Same(Globals.Planet, grounded.transform.parent);
		Assert.Equal((1, 1), (World.Count("HitAudio(Clone)"), World.Count("GroundFont(Clone)")));
		// Scoring comes a frame after landing: Africa's default code gives 55, five over the
		// starting 50.
		Host.Frame();
		Assert.Equal(55, Globals.LevelPoints);
	}

	[Theory]
	[InlineData(8, 1, 45, 1, "SplashAudio(Clone)", false)]
	[InlineData(16.8f, 9.6f, 50, 0, "OtherHitAudio(Clone)", true)]
	[InlineData(20, -1, 50, 0, "OutAudio(Clone)", false)]
	public void FlightEndsByWhatIsBelow(float x, float y, int points, int badShots, string sound, bool flying) {
		// Each row puts the animal, stopped, at one point and names the expected points, bad
		// shots, sound clone and whether the animal still exists. The splash row costs 5 points
		// and a bad shot, the other-hit row leaves the score and the animal alone, and the out row
		// removes the animal at no cost.
		World.Start(1);
		var animal = GameObject.Find("Animal");
		animal.transform.position = new Vector3(x, y, 0);
		animal.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Game.Run(0.3f);
		Assert.Equal((points, badShots, flying), (Globals.LevelPoints, Globals.badshotcount, (bool)animal));
		Assert.NotEqual(0, World.Count(sound));
	}

	[Theory]
	[InlineData(0, "con_net", 50, 0)]
	[InlineData(1, "con_good", 55, 0)]
	[InlineData(2, "con_bad", 49, 1)]
	[InlineData(3, "con_bad", 49, 1)]
	public void GroundedAnimalIsScoredByItsContinentsCode(int code, string marker, int points, int badShots) {
		World.Start(1);
		// Africa's code picks the marker: 0 gives con_net and no change, 1 gives con_good and +5,
		// and 2 or 3 give con_bad, −1 and a bad shot.
		GroundedPrefab().Africa = code;
		Game.Run(1.5f);
		Assert.Equal((1, points, badShots), (World.Count(marker + "(Clone)"), Globals.LevelPoints, Globals.badshotcount));
	}

	[Fact]
	public void EachContinentReadsItsOwnCode() {
		World.Start(1);
		var prefab = GroundedPrefab();
		(prefab.Africa, prefab.Eurasia, prefab.SAmerica, prefab.UAmerica, prefab.Australia, prefab.Antarctida) = (10, 11, 12, 13, 14, 15);
		string[] names = { "Africa", "Eurasia", "SAmerica", "UAmerica", "Australia", "Antarctida", "Atlantis" };
		var animals = names.Select(name => ((GameObject)Object.Instantiate(prefab.gameObject, new Vector3(0, 30, 0), Quaternion.identity))
			.GetComponent<AnimalCondition>()).ToArray();
		for (int i = 0; i < names.Length; i++) animals[i].Continent = names[i];
		Game.Run(0.1f);
		// Atlantis has no field of its own and is expected to read 15, the same as Antarctida.
		Assert.Equal(new[] { 10, 11, 12, 13, 14, 15, 15 }, animals.Select(a => a.ConditionType));
	}

	[Fact]
	public void BadlyGroundedAnimalSitsOnTheGroundTurnsAndDiesAfterSixSeconds() {
		World.Start(1);
		GroundedPrefab().Africa = 2;
		while (GameObject.Find("GroundedAnimal(Clone)") == null && Time.time < 10) Host.Frame();
		float landed = Time.time;
		var animal = GameObject.Find("GroundedAnimal(Clone)").transform;
		var ai = animal.GetComponentsInChildren<AnimalAI>().Single();
		Game.Run(2.5f);
		var marker = GameObject.Find("con_bad(Clone)").transform;
		// 2.5 after landing, the animal sits at height 5.5.
		Assert.Equal(5.5f, animal.position.y, 3);
		// After the planet turns 30 degrees about z and one frame passes, the animal must stand at
		// its marker's position.
		Globals.Planet.Rotate(0, 0, 30);
		Host.Frame();
		Assert.Equal(animal.position, marker.position);
		Assert.True(animal.rigidbody.isKinematic);
		// Either AddAngle is 0, or the AI child must have turned away from its start.
		Assert.True(ai.AddAngle == 0 || ai.transform.localRotation.y != 0);
		while (animal && Time.time < 30) Host.Frame();
		// The animal must vanish between 5.9 and 6.2 after landing, leaving one flash and one
		// DeadAudio clone. The marker goes one frame later.
		Assert.InRange(Time.time - landed, 5.9f, 6.2f);
		Assert.Equal((1, 1), (World.Count("flash(Clone)"), World.Count("DeadAudio(Clone)")));
		Host.Frame();
		Assert.False(marker);
	}

	[Fact]
	public void IcecubeRemovesItsAnimalAfterAMinuteForAPoint() {
		Host.Reset();
		Globals.LevelPoints = 50;
		var animal = Scenes.Make("FrozenAnimal");
		Scenes.Make("Ice").AddComponent<Icecube>().animal = animal;
		// At 59.5 the frozen animal is still there. By 61.5 it is gone and one point is taken,
		// from 50 to 49.
		Game.Run(59.5f);
		Assert.True(animal);
		Game.Run(2);
		Assert.False(animal);
		Assert.Equal(49, Globals.LevelPoints);
	}

	/// <summary>
	/// Builds a rigid sphere with MeteorFly, which gets its burst and sound prefabs, and a
	/// MeteorTail whose tail is a child Tail transform.
	/// </summary>
	static GameObject MeteorPrefab() {
		var meteor = Scenes.Make("Meteor");
		meteor.AddComponent<Rigidbody>();
		meteor.AddComponent<SphereCollider>();
		var fly = meteor.AddComponent<MeteorFly>();
		(fly.boom, fly.boomsound) = (Scenes.Prefab("Boom"), Scenes.Prefab("BoomSound"));
		meteor.AddComponent<MeteorTail>().tail = Scenes.Make("Tail", default, meteor.transform).transform;
		return Host.Prefab(meteor);
	}

	[Fact]
	public void SpawnerSendsMeteorsAndTheyBurstOnTheMoon() {
		World.QuietLevel();
		var spawner = Scenes.Make("Spawner", new Vector3(0, 100, 0)).AddComponent<MeteorsSpawner>();
		spawner.meteor = MeteorPrefab();
		// No meteor exists at 0.55 and one exists at 0.65, so the first spawn falls between the
		// two.
		Game.Run(0.55f);
		Assert.Equal(0, World.Count("Meteor(Clone)"));
		Game.Run(0.1f);
		Assert.InRange(World.Find<MeteorFly>("Meteor(Clone)").speed, 0, 30);
		var moon = GameObject.Find("Moon").transform.position;
		// This clone starts 4 units from the moon along −z. Within 0.5 it must be gone, leaving a
		// Boom clone within 3 units of the moon.
		var aimed = (GameObject)Object.Instantiate(spawner.meteor, moon - new Vector3(0, 0, 4), Quaternion.identity);
		Game.Run(0.5f);
		Assert.False(aimed);
		Assert.Contains(Host.Objects, o => o.name == "Boom(Clone)" && Vector3.Distance(o.transform.position, moon) < 3);
		Assert.NotEqual(0, World.Count("BoomSound(Clone)"));
	}

	[Fact]
	public void MeteorsGoAfterThirtySecondsOrTwoHundredUnitsAndStretchTheirTails() {
		World.QuietLevel();
		var prefab = MeteorPrefab();
		GameObject Put(float x, float speed) {
			var meteor = (GameObject)Object.Instantiate(prefab, new Vector3(x, 30, 0), Quaternion.identity);
			// With MeteorFly's speed at 0, the body's z velocity is the only motion given.
			meteor.GetComponent<MeteorFly>().speed = 0;
			meteor.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
			return meteor;
		}
		var still = Put(0, 0);
		var far = Put(200, 0);
		var tails = new[] { 5f, 12, 30 }.Select(speed => Put(-50, speed).GetComponent<MeteorTail>().tail).ToArray();
		Host.Frame();
		// The meteor placed at x 200 is already far enough out to be removed after one frame.
		Assert.False(far);
		// Tail x scale against speed must be 1 for 5, 1.2 for 12 and 1.5 for 30, compared after
		// rounding to three places.
		Assert.Equal(new[] { 1f, 1.2f, 1.5f }, tails.Select(t => (float)System.Math.Round(t.localScale.x, 3)));
		Game.Run(14.5f);
		// The meteor at rest must outlast the frame plus 14.5, and be gone one unit later.
		Assert.True(still);
		Game.Run(1);
		Assert.False(still);
	}

	/// <summary>
	/// Builds an ItemAllign whose mask holds only layer 10, with a child sphere tagged bads for
	/// mines to hit.
	/// </summary>
	static GameObject Target() {
		var target = Scenes.Make("Target");
		target.AddComponent<ItemAllign>().mask = 1 << 10;
		var part = Scenes.Make("TargetPart", default, target.transform);
		part.tag = "bads";
		part.AddComponent<SphereCollider>();
		return Host.Prefab(target);
	}

	/// <summary>
	/// Builds a mine as a 0.3-radius sphere with a start velocity. The four prefabs go to MineFly's
	/// effects, and final sets isFinal.
	/// </summary>
	static MineFly Mine(Vector3 at, Vector3 velocity, bool final = false) {
		var mine = Scenes.Make("Mine", at);
		mine.AddComponent<Rigidbody>().velocity = velocity;
		mine.AddComponent<SphereCollider>().radius = 0.3f;
		var fly = mine.AddComponent<MineFly>();
		(fly.onStart, fly.WaterFont, fly.OutAudio, fly.isFinal) = (Scenes.Prefab("MineStart"), Scenes.Prefab("MineSplash"), Scenes.Prefab("MineOut"), final);
		return fly;
	}

	[Fact]
	public void MineHittingTheTargetScoresTenAndRemovesBoth() {
		World.QuietLevel();
		var spawner = Scenes.Make("Targets", new Vector3(0, 9, 0)).AddComponent<SpawnBads>();
		(spawner.prefab, spawner.Planet, spawner.x, spawner.y, spawner.MaxScale) = (Target(), Globals.Planet, 1, 1, 1.5f);
		Game.Run(1);
		var target = spawner.transform.GetComponentsInChildren<ItemAllign>().Single().transform;
		// The target must settle at height 5.5, scaled to MaxScale 1.5.
		Assert.Equal((5.5f, 1.5f), ((float)System.Math.Round(target.position.y, 3), target.localScale.x));
		// The child sphere's world radius is 0.5 × 1.5 = 0.75. The gap is therefore 3 − 0.75 − 0.3
		// = 1.95, which speed 5 closes in about 0.39, inside the 0.5 run, giving 50 + 10 = 60.
		var mine = Mine(target.position + new Vector3(0, 3, 0), new Vector3(0, -5, 0));
		Game.Run(0.5f);
		Assert.Equal(60, Globals.LevelPoints);
		Assert.False(mine || target);
		Assert.Equal(1, spawner.transform.childCount);
	}

	[Fact]
	public void MinesScoreByWhatTheyHit() {
		World.QuietLevel();
		Vector3 eurasia = GameObject.Find("Eurasia").transform.position;
		Scenes.Make("Rock", new Vector3(0, 30, 0)).AddComponent<BoxCollider>();
		var bad = Scenes.Make("Bad", new Vector3(0, -30, 0));
		bad.tag = "bads";
		bad.AddComponent<BoxCollider>();
		// Each row gives start, velocity and isFinal, then the expected change in points and bad
		// shots and whether the mine remains. The Eurasia rows start 1.6 times out and fly toward
		// the planet centre.
		var cases = new (Vector3 at, Vector3 velocity, bool final, int points, int badShots, bool stays)[] {
			(new Vector3(8, 1, 0), new Vector3(-5, 0, 0), false, -5, 0, false),
			(eurasia * 1.6f, -eurasia, false, -5, 1, false),
			(new Vector3(0, 30, 0), Vector3.zero, false, 0, 0, true),
			(new Vector3(20, -1, 0), Vector3.zero, false, -5, 0, false),
			(eurasia * 1.6f, -eurasia, true, 0, 0, true),
			(new Vector3(0, -30, 0), Vector3.zero, true, 10, 0, false),
		};
		foreach (var c in cases) {
			// The score carries over between rows, so each row compares against its own starting
			// values.
			int points = Globals.LevelPoints, badShots = Globals.badshotcount;
			var mine = Mine(c.at, c.velocity, c.final);
			Game.Run(0.5f);
			Assert.Equal((c.points, c.badShots, c.stays), (Globals.LevelPoints - points, Globals.badshotcount - badShots, (bool)mine));
			// Each mine is destroyed after its row, so one that stays cannot meet later mines.
			Object.Destroy(mine.gameObject);
		}
		// The final mine's hit on Bad also removed the object tagged bads.
		Assert.False(bad);
		var pulled = Mine(new Vector3(0, 20, 0), Vector3.zero, true);
		// With UseGrav on, a final mine at rest 20 above the origin must gain downward velocity
		// within 0.2.
		pulled.UseGrav = true;
		Game.Run(0.2f);
		Assert.True(pulled.rigidbody.velocity.y < 0);
	}

	[Fact]
	public void ObjectLeavingTheViewCostsItsPointsAndGoes() {
		World.QuietLevel();
		var root = Scenes.Make("Balloon", new Vector3(0, 6, 0));
		var part = Scenes.Make("BalloonPart", default, root.transform);
		part.AddComponent<Renderer>();
		part.AddComponent<OnBecInvisible>().root = root;
		Game.Run(0.2f);
		Assert.True(root);
		// Within 0.1 of being moved 100 units along −z, the whole root must be gone and 5 points
		// taken, from 50 to 45.
		root.transform.position = new Vector3(0, 6, -100);
		Game.Run(0.1f);
		Assert.False(root);
		Assert.Equal(45, Globals.LevelPoints);
	}

	[Fact]
	public void FinalMeteorsComeUnlessTheHintShowsAndScoreByEndAndAnimals() {
		Host.Reset();
		Globals.LevelPoints = 50;
		var hint = Scenes.Make("Hint");
		hint.SetActive(false);
		var meteor = Scenes.Make("FinalMeteor");
		meteor.AddComponent<Rigidbody>();
		meteor.AddComponent<SphereCollider>();
		meteor.AddComponent<Final_meteoFly>();
		var spawner = Scenes.Make("FinalSpawner").AddComponent<Final_SpawnMeteors>();
		(spawner.Start1, spawner.End, spawner.MeteoPrefab, spawner.podsk) =
			(Scenes.Make("Start1", new Vector3(0, 0, 30)).transform, Scenes.Make("End").transform, Host.Prefab(meteor), hint);
		// By 1.05 one meteor exists. Its x lies between −8 and 18, and its end is End's position,
		// the origin.
		Game.Run(1.05f);
		var first = GameObject.Find("FinalMeteor(Clone)");
		Assert.InRange(first.transform.position.x, -8, 18);
		Assert.Equal(Vector3.zero, first.GetComponent<Final_meteoFly>().end);
		// With the hint shown for 3, the score must fall to 45 with one bad shot and no meteor
		// clone left.
		hint.SetActive(true);
		Game.Run(3);
		Assert.Equal((45, 1, 0), (Globals.LevelPoints, Globals.badshotcount, World.Count("FinalMeteor(Clone)")));
		// The Animal-tagged box, 40 wide, stands at z 15 between Start1 at z 30 and End at the
		// origin. The next meteor must bring the score back to 50 without another bad shot.
		var animal = Scenes.Make("Animal", new Vector3(0, 0, 15));
		animal.tag = "Animal";
		animal.AddComponent<BoxCollider>().size = new Vector3(40, 2, 1);
		hint.SetActive(false);
		Game.Run(1.9f);
		Assert.Equal((50, 1), (Globals.LevelPoints, Globals.badshotcount));
	}

	[Fact]
	public void FinalHelpersComeEveryDeltaAndGoPastTheirDistance() {
		Host.Reset();
		var helpers = Scenes.Make("Helpers").AddComponent<FinalHelper>();
		var helper = Scenes.Make("Helper");
		helper.AddComponent<FilanHelperFly>().dist = 5;
		helpers.helper = Host.Prefab(helper);
		Game.Run(1.1f);
		// By 1.1 one helper is a child of FinalHelper and has moved to a negative local z.
		Assert.True(helpers.transform.GetComponentsInChildren<FilanHelperFly>().Single().transform.localPosition.z < 0);
		// 0.5 later it has gone past its dist of 5 and FinalHelper has no children left.
		Game.Run(0.5f);
		Assert.Equal(0, helpers.transform.childCount);
	}
}
