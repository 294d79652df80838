/*
 * Aims a two-axis turret at the object named Target. Each frame the target is taken into the
 * base's local space to get a yaw, which the turret eases toward on y only. The target is then
 * taken into the turret's space to get a pitch, which the barrel pivot eases toward on x. All four
 * objects are found by name at Start.
 */
using UnityEngine;

public class test01 : MonoBehaviour {
	
	GameObject turretBase;
	GameObject turret;
	GameObject target;
	GameObject barrel;
	
	float minimumTime;
	float maximumSpeed;
	
	float turretVelocity;
	float barrelVelocity;

	// Use this for initialization
	void Start () {
		turretBase = GameObject.Find("Base");
		turret =  GameObject.Find("Turret");
		target = GameObject.Find("Target");
		barrel = GameObject.Find("BarrelPivot");
		
		maximumSpeed = 100.0f;
		minimumTime = 0.5f;
		
		// Both damping velocities start at 10 rather than 0, so easing begins already moving.
		turretVelocity = barrelVelocity = 10.0f;
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 turretForwardDirection = turretBase.transform.InverseTransformPoint(target.transform.position);
		
		Vector3 destTurretRotation = Quaternion.LookRotation(turretForwardDirection).eulerAngles;
		Vector3 currentTurretRotation = turret.transform.localRotation.eulerAngles;
		
		// SmoothDampAngle wraps, so going from 350 to 10 degrees turns 20 rather than 340, capped
		// at 100 degrees a second.
		turret.transform.localRotation = Quaternion.Euler(0.0f,Mathf.SmoothDampAngle(currentTurretRotation.y,destTurretRotation.y,ref turretVelocity,minimumTime,maximumSpeed),0.0f);
		
		// The target is taken into turret space so the pitch is measured from the turret.
		Vector3 followingDirection = turret.transform.InverseTransformPoint(target.transform.position);
		
		Vector3 destBarrelRotation = Quaternion.LookRotation(followingDirection).eulerAngles;
		Vector3 currentBarrelRotation = barrel.transform.localRotation.eulerAngles;
		
		Debug.Log("followingDirection :" + destBarrelRotation);
		Debug.Log("CurrentBarrelAngle :" + currentBarrelRotation);
		
		// eulerAngles.x reads in 0–360, so a 30-degree upward aim reads as 330. The wrapping damp
		// still takes the short way.
		barrel.transform.localRotation = Quaternion.Euler(Mathf.SmoothDampAngle(currentBarrelRotation.x,destBarrelRotation.x,ref barrelVelocity,minimumTime,maximumSpeed),0.0f,0.0f);
	}
}
