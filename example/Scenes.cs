/*
 * Builds the game's scenes in code. Battle makes the manager, player, HUD, shutters, fader, rock,
 * two allied vessels and an enemy vessel with a torpedo launcher and two sensor-watched shield
 * generators. Turret makes a base carrying the given aiming script, with a turret, a barrel and a
 * target. Both start with Host.Clear, so only one scene exists at a time. Inactive prefabs serve
 * as templates for the copies that appear in play.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Builds in code the scenes that the scripts look for, as the editor would; art is blank placeholder objects.
public static class Scenes {

	public static GameObject Make(string name, GameObject parent, params Type[] components){
		GameObject g = new GameObject(name, components);
		// Passing false keeps the child's zero local position, so it starts at the parent's origin
		// until Place sets its world position.
		if(parent) g.transform.SetParent(parent.transform, false);
		return g;
	}

	static GameObject Prefab(string name, params Type[] components){
		GameObject g = Make(name, null, components);
		// Left inactive, a prefab runs no script, and Find and FindObjectsOfType skip it.
		g.SetActive(false);
		return g;
	}

	static void Place(GameObject g, float x, float y, float z){
		g.transform.position = new Vector3(x, y, z);
	}

	public static void Battle(int stage){
		Host.Clear();
		GM gm = Make("GM", null, typeof(GM)).GetComponent<GM>();
		gm.stage = stage;
		// CheckCriterion raises the stage when numbers[2] equals 1, so the first category-2 kill
		// clears the stage only while the static counter starts at zero; tests that build a later
		// Battle set this slot themselves.
		gm.criterion[2] = 1;
		Make("Player", null, typeof(ShipMove), typeof(Camera));
		Make("Canvas2D", null, typeof(RectTransform));
		Make("FrontMessage", Make("HUDControl", null, typeof(RectTransform), typeof(HUDControl)), typeof(RectTransform), typeof(Text));
		GameObject shutters = Make("Shutters", null, typeof(RectTransform), typeof(Shutters));
		Place(Make("Panel", shutters, typeof(RectTransform), typeof(Image)), -400, 0, 0);
		Place(Make("Panel", shutters, typeof(RectTransform), typeof(Image)), 400, 0, 0);
		Place(Make("EvacuateSensor", null, typeof(Evacuate)), 0, 0, 5);
		Make("Fader2", null, typeof(RectTransform), typeof(Image), typeof(Fader2));
		Place(Make("Rock", null, typeof(rotate)), 10, 5, 30);

		GameObject blast = Prefab("Blast");
		GameObject ally1 = Ally("Ally1", -30, blast);
		GameObject ally2 = Ally("Ally2", 30, blast);

		GameObject enemy = Make("Enemy", null, typeof(Vessel), typeof(EnemyMove), typeof(MeshExploder), typeof(TorpedoLauncher));
		Place(enemy, 0, 0, 50);
		Vessel vessel = enemy.GetComponent<Vessel>();
		vessel.category = stage == 6 ? 4 : 2;
		vessel.score = 1000;
		vessel.explode = vessel.preExplode = blast;
		vessel.explosionArea = Prefab("ExplosionArea");
		TorpedoLauncher launcher = enemy.GetComponent<TorpedoLauncher>();
		launcher.torpedo = Prefab("Torpedo", typeof(PhotonTorpedoShip));
		launcher.target = ally1;
		launcher.nextTarget = ally2;
		launcher.startInterval = 1.0f;
		launcher.interval = 0.5f;
		Make("Keel", enemy);

		GameObject sight = Prefab("TargetSight", typeof(RectTransform), typeof(Image), typeof(TargetSight));
		Make("ShieldColor", sight, typeof(RectTransform), typeof(Image));
		for(int i = 0; i < 2; i++){
			GameObject generator = Make("Generator", enemy, typeof(EnemyMove));
			generator.tag = "ShieldGenerator";
			// World x is -10 for i = 0 and 10 for i = 1; under the enemy at (0, 0, 50) that is
			// local (-10, 0, 0) and (10, 0, 0).
			Place(generator, i * 20 - 10, 0, 50);
			// Each sensor sits two levels under its generator, which the tests reach through
			// parent.parent, and both sensors share one sight prefab.
			Make("Sensor", Make("Mount", generator), typeof(VisibleSensor)).GetComponent<VisibleSensor>().targetSight = sight;
		}
	}

	static GameObject Ally(string name, float x, GameObject blast){
		GameObject ally = Make(name, null, typeof(VesselAlly));
		Place(ally, x, 0, 50);
		VesselAlly v = ally.GetComponent<VesselAlly>();
		v.shield = 3;
		v.explode = v.preExplode = blast;
		Make("Keel", ally);
		return ally;
	}

	// What the player's shots would do to each shield generator.
	public static void Shoot(){
		foreach(VisibleSensor s in GameObject.FindObjectsOfType<VisibleSensor>()){
			s.Shield(0, 100);
			s.Destroyed(1, 100);
		}
	}

	public static void Turret(Type script){
		Host.Clear();
		GameObject turretBase = Make(script == typeof(test01) ? "Base" : "TurretBase", null);
		turretBase.AddComponent(script);
		Make("BarrelPivot", Make("Turret", turretBase));
		// The base stays at the origin, so the direction to aim at is the target's own position.
		Place(Make("Target", null), 20, 15, 10);
	}
}
