/*
 * Runs one scene on the host and prints its outcome. A first argument starting with "test" runs a
 * turret scene for five seconds and prints the turret's angles beside the angles that aim at the
 * target. Any other argument, or "1" when there is none, is a battle stage that runs 2000 steps of
 * 0.02 s before its state is printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

string scene = args.Length > 0 ? args[0] : "1";
if(scene.StartsWith("test")){
	// Only "test01" picks test01; every other name starting with "test" runs test02.
	Scenes.Turret(scene == "test01" ? typeof(test01) : typeof(test02));
	Host.Run(5);
	Vector3 aim = Quaternion.LookRotation(GameObject.Find("Target").transform.position).eulerAngles;
	Console.WriteLine($"turret yaw {GameObject.Find("Turret").transform.localRotation.eulerAngles.y:F1}, to the target {aim.y:F1}");
	Console.WriteLine($"barrel pitch {GameObject.Find("BarrelPivot").transform.localRotation.eulerAngles.x:F1}, to the target {aim.x:F1}");
	return;
}

Scenes.Battle(int.Parse(scene));
GameObject ally1 = GameObject.Find("Ally1"), ally2 = GameObject.Find("Ally2"), enemy = GameObject.Find("Enemy");
HashSet<PhotonTorpedoShip> torpedoes = new HashSet<PhotonTorpedoShip>();
for(int frame = 1; frame <= 2000; frame++){
	Host.Step(0.02f);
	// Sent after the first step, once each sensor's Start has run; the host has no rendering to
	// send it.
	if(frame == 1) foreach(VisibleSensor s in GameObject.FindObjectsOfType<VisibleSensor>()) s.gameObject.SendMessage("OnBecameVisible");
	// Step 150 comes 3 seconds in.
	if(frame == 150) Scenes.Shoot();
	// Torpedoes destroy themselves on a hit, so collecting them at every step counts each one that
	// ever existed; the set ignores repeats.
	torpedoes.UnionWith(GameObject.FindObjectsOfType<PhotonTorpedoShip>());
}
string Stands(GameObject g) => g ? "stands" : "is gone";
Text message = GameObject.Find("FrontMessage").GetComponent<Text>();
Console.WriteLine($"torpedoes fired: {torpedoes.Count}; allied vessel 1 {Stands(ally1)}, allied vessel 2 {Stands(ally2)}; enemy vessel {Stands(enemy)}");
Console.WriteLine($"score {string.Join(" ", GM.score)}; numbers {string.Join(" ", GM.numbers)}; stage {GameObject.Find("GM").GetComponent<GM>().stage}");
Console.WriteLine($"HUD message: {(message.text == null ? "none" : $"{message.text.Replace("\n", " ")} ({(message.enabled ? "shown" : "hidden")})")}");
Console.WriteLine($"shutter panels at {string.Join(", ", GameObject.Find("Shutters").transform.GetComponentsInChildren<Image>().Select(p => p.transform.localPosition))}");
Console.WriteLine($"fader alpha {GameObject.Find("Fader2").GetComponent<Image>().color.a:F2}; player evacuated: {GameObject.Find("EvacuateSensor").GetComponent<Evacuate>().evacuated}");
