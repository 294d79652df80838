/*
 * Drives the game scripts through scenes built by Scenes, stepping the host's clock by hand and
 * asserting on objects, components and GM's counters. GM.score and GM.numbers are static and keep
 * values from earlier tests, so tests copy them first and assert changes against the copies. Each
 * test begins with Scenes.Battle or Scenes.Turret, which clear the host.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests, which share the host's scene, run one at a time.
public class GameTests {

	/// <summary>
	/// Counts live objects by exact name, so copies count under "Name(Clone)".
	/// </summary>
	static int Count(string name) => Host.objects.Count(o => o.name == name);

	/// <summary>
	/// A sight counts as shown only when its Image is opaque and its ShieldColor child is active.
	/// </summary>
	static bool Shown(GameObject sight) => sight.GetComponent<Image>().color.a == 1 && sight.transform.FindChild("ShieldColor").gameObject.activeInHierarchy;

	[Fact]
	public void RockTurnsByDeltaTimeTimesItsSpeeds(){
		Scenes.Battle(1);
		Host.Step(0.5f);
		rotate rock = GameObject.Find("Rock").GetComponent<rotate>();
		Assert.InRange(rock.amtx, -8, 7);
		Assert.InRange(rock.amty, -8, 7);
		Quaternion turned = rock.transform.rotation, expected = Quaternion.Euler(rock.amtx * 0.5f, rock.amty * 0.5f, rock.amtz * 0.5f);
		// A quaternion and its negation are the same turn, so the absolute dot product of the two
		// unit quaternions, near 1 within float error, compares the rotations.
		Assert.True(System.Math.Abs(expected.x * turned.x + expected.y * turned.y + expected.z * turned.z + expected.w * turned.w) > 0.9999f);
	}

	[Fact]
	public void LauncherWaitsThenFiresEachIntervalAndTakesNextTarget(){
		Scenes.Battle(1);
		GameObject ally1 = GameObject.Find("Ally1");
		TorpedoLauncher launcher = GameObject.Find("Enemy").GetComponent<TorpedoLauncher>();
		// With startInterval 1.0 and interval 0.5 from Scenes, nothing has fired at 1.0 s, one
		// torpedo is out by 1.1 s and two by 1.6 s.
		Host.Run(1.0f);
		Assert.Empty(Object.FindObjectsOfType<PhotonTorpedoShip>());
		Host.Run(0.1f);
		Assert.Equal(ally1, Assert.Single(Object.FindObjectsOfType<PhotonTorpedoShip>()).target);
		Host.Run(0.5f);
		Assert.Equal(2, Object.FindObjectsOfType<PhotonTorpedoShip>().Length);
		Host.Run(1.0f);
		Assert.Equal(2, ally1.GetComponent<VesselAlly>().shield);
		// Destroy acts at once on this host; torpedoes bound for ally1 destroy themselves on their
		// next Update, so all that remain aim at ally2.
		Object.Destroy(ally1);
		Host.Run(0.6f);
		Assert.Equal(GameObject.Find("Ally2"), launcher.target);
		Assert.All(Object.FindObjectsOfType<PhotonTorpedoShip>(), t => Assert.Equal(launcher.target, t.target));
	}

	[Fact]
	public void AllyTakesFourHitsExplodesOnceAndIsGone(){
		Scenes.Battle(1);
		GameObject ally = GameObject.Find("Ally2");
		VesselAlly vessel = ally.GetComponent<VesselAlly>();
		Host.Step(0.02f);
		// Shield 3 takes three hits with no blast; the fourth makes one blast and a fifth makes no
		// second.
		for(int i = 0; i < 3; i++) vessel.ReduceShield();
		Assert.Equal(0, Count("Blast(Clone)"));
		vessel.ReduceShield();
		vessel.ReduceShield();
		Assert.Equal(1, Count("Blast(Clone)"));
		Host.Run(13);
		Assert.False(ally);
	}

	[Fact]
	public void VesselFallsWhenItsActiveGeneratorsFallAndClearsTheStage(){
		Scenes.Battle(1);
		GameObject enemy = GameObject.Find("Enemy");
		GameObject spare = Scenes.Make("Spare", enemy);
		spare.tag = "ShieldGenerator";
		// The inactive extra generator is left out of the count, which stays 2.
		spare.SetActive(false);
		enemy.transform.FindChild("Keel").gameObject.AddComponent(typeof(MeshExploder));
		GM gm = GameObject.Find("GM").GetComponent<GM>();
		// Set against the current static count, so exactly one more category-2 kill clears the
		// stage whatever earlier tests did.
		gm.criterion[2] = GM.numbers[2] + 1;
		int[] score = (int[])GM.score.Clone(), numbers = (int[])GM.numbers.Clone();
		Host.Step(0.02f);
		Vessel vessel = enemy.GetComponent<Vessel>();
		Assert.Equal(2, vessel.count);
		VisibleSensor[] sensors = Object.FindObjectsOfType<VisibleSensor>();
		// A kill worth 0 points lowers the count but leaves slot 3 of score and numbers unchanged.
		sensors[0].Destroyed(3, 0);
		Assert.Equal(new[] { score[3], numbers[3], 1 }, new[] { GM.score[3], GM.numbers[3], vessel.count });
		GameObject generator = sensors[1].transform.parent.parent.gameObject;
		generator.GetComponent<EnemyMove>().isLocked = true;
		ShipMove ship = GameObject.Find("Player").GetComponent<ShipMove>();
		ship.lockedTargets.Add(generator);
		sensors[1].Destroyed(3, 50);
		Assert.Empty(ship.lockedTargets);
		Assert.Equal(new[] { score[3] + 50, numbers[3] + 1 }, new[] { GM.score[3], GM.numbers[3] });
		Assert.Equal(0, vessel.count);
		// The stage is still 1 when the generators fall; it reaches 2 only after the vessel itself
		// is destroyed and counted in slot 2.
		Assert.Equal(1, gm.stage);
		Host.Run(13);
		Assert.False(enemy);
		Assert.Equal(new[] { score[2] + 1000, numbers[2] + 1 }, new[] { GM.score[2], GM.numbers[2] });
		Assert.Equal(2, gm.stage);
		Assert.Equal(2, Count("ExplosionArea(Clone)"));
	}

	[Fact]
	public void OnStageSixOnlyTheFortressFallsAndRunsItsEnd(){
		Scenes.Battle(6);
		GameObject enemy = GameObject.Find("Enemy");
		// On stage 6 a vessel of category 1 keeps standing when its generators fall.
		enemy.GetComponent<Vessel>().category = 1;
		Host.Step(0.02f);
		Scenes.Shoot();
		Host.Run(13);
		Assert.True(enemy);

		Scenes.Battle(6);
		enemy = GameObject.Find("Enemy");
		Text message = GameObject.Find("FrontMessage").GetComponent<Text>();
		int[] score = (int[])GM.score.Clone(), numbers = (int[])GM.numbers.Clone();
		Host.Step(0.02f);
		Scenes.Shoot();
		Host.Step(0.02f);
		Assert.True(message.enabled);
		Assert.StartsWith("EMERGENCY", message.text);
		// The player at the origin is 5 units from the sensor at (0, 0, 5), inside radius 10.
		Assert.True(GameObject.Find("EvacuateSensor").GetComponent<Evacuate>().evacuated);
		Host.Run(30);
		Assert.False(enemy);
		Assert.False(message.enabled);
		Assert.All(GameObject.Find("Shutters").transform.GetComponentsInChildren<Image>(), p => Assert.Equal(0, p.transform.localPosition.x));
		Assert.Equal(1, GameObject.Find("Fader2").GetComponent<Image>().color.a);
		// The fortress's fall adds nothing to slot 2 and leaves the stage at 6.
		Assert.Equal(new[] { score[2], numbers[2], 6 }, new[] { GM.score[2], GM.numbers[2], GameObject.Find("GM").GetComponent<GM>().stage });
	}

	[Fact]
	public void SightShowsInRangeHidesPastRangeBehindOrInvisibleAndMetersTheShield(){
		Scenes.Battle(1);
		Host.Step(0.02f);
		VisibleSensor sensor = Object.FindObjectsOfType<VisibleSensor>()[0];
		GameObject generator = sensor.transform.parent.parent.gameObject, enemy = GameObject.Find("Enemy");
		GameObject sight = GameObject.Find("Canvas2D").transform.FindChild("TargetSight(Clone)").gameObject;
		EnemyMove em = generator.GetComponent<EnemyMove>();
		ShipMove ship = GameObject.Find("Player").GetComponent<ShipMove>();
		sensor.gameObject.SendMessage("OnBecameVisible");
		Host.Step(0.02f);
		Assert.True(Shown(sight));

		em.isLocked = true;
		ship.lockedTargets.Add(generator);
		ship.isLaunching = true;
		// At z 150 the generators are past range; while launching, the sight hides but the lock is
		// kept.
		enemy.transform.position = new Vector3(0, 0, 150);
		Host.Step(0.02f);
		Assert.False(Shown(sight));
		Assert.True(em.isLocked);
		enemy.transform.position = new Vector3(0, 0, 50);
		Host.Step(0.02f);
		Assert.True(Shown(sight));
		ship.isLaunching = false;
		// Past range while not launching, the lock is released on both the generator and the ship.
		enemy.transform.position = new Vector3(0, 0, 150);
		Host.Step(0.02f);
		Assert.False(Shown(sight));
		Assert.False(em.isLocked);
		Assert.Empty(ship.lockedTargets);

		// At z -50 the generators are behind the player's camera.
		enemy.transform.position = new Vector3(0, 0, -50);
		Host.Run(0.04f);
		Assert.False(Shown(sight));
		sensor.LockOff();
		Assert.True(Shown(sight));

		em.isLocked = true;
		ship.lockedTargets.Add(generator);
		sensor.gameObject.SendMessage("OnBecameInvisible");
		Assert.False(Shown(sight));
		Assert.Empty(ship.lockedTargets);

		Image meter = sight.transform.FindChild("ShieldColor").GetComponent<Image>();
		sensor.Shield(75, 100);
		// At 75 of 100 the meter is three-quarters full and coloured (0.5, 1, 0); at 25 of 100 it
		// is (1, 0.5, 0).
		Assert.Equal(new[] { 0.75f, 0.5f, 1, 0 }, new[] { meter.fillAmount, meter.color.r, meter.color.g, meter.color.b });
		sensor.Shield(25, 100);
		Assert.Equal(new[] { 0.25f, 1, 0.5f, 0 }, new[] { meter.fillAmount, meter.color.r, meter.color.g, meter.color.b });
	}

	[Theory]
	[InlineData(typeof(test01))]
	[InlineData(typeof(test02))]
	public void TurretTurnsAndBarrelPitchesTowardTheTarget(System.Type script){
		Scenes.Turret(script);
		Host.Run(5);
		Vector3 aim = Quaternion.LookRotation(GameObject.Find("Target").transform.position).eulerAngles;
		Assert.Equal(aim.y, GameObject.Find("Turret").transform.localRotation.eulerAngles.y, 0.5f);
		Assert.Equal(aim.x, GameObject.Find("BarrelPivot").transform.localRotation.eulerAngles.x, 0.5f);
	}
}
