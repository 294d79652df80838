/*
 * Aims the same kind of turret as the other test script, but takes the barrel pitch from the
 * direction seen by the base rather than by the turret. Its velocities start at zero and it
 * smooths over 0.2 s.
 */
using UnityEngine;

public class test02 : MonoBehaviour {
	
	GameObject turretBase;
	GameObject turret;
	GameObject target;
	GameObject barrelPivot;

	float minimumTime;
	float maximumSpeed;
	
	float velocityX;
	float velocityY;

	// Use this for initialization
	void Start () {
		
		turretBase = GameObject.Find("TurretBase");
		turret = GameObject.Find("Turret");
		target = GameObject.Find("Target");
		barrelPivot = GameObject.Find("BarrelPivot");
		
		maximumSpeed = 100.0f;
		minimumTime = 0.2f;
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 pivotForwardDirection = turretBase.transform.InverseTransformPoint(target.transform.position);
		
		Vector3 destTurretRotation = Quaternion.LookRotation(pivotForwardDirection).eulerAngles;
		
		Vector3 currentTurretRotation = turret.transform.localRotation.eulerAngles;
		
		turret.transform.localRotation = Quaternion.Euler(0.0f,Mathf.SmoothDampAngle(currentTurretRotation.y,destTurretRotation.y,ref velocityY,minimumTime,maximumSpeed),0.0f);
		
		
		
		
		Vector3 currentBarrelRotation = barrelPivot.transform.localRotation.eulerAngles;
		
		
		// The pitch is measured from the base's origin, so any offset between base and turret is
		// not accounted for.
		barrelPivot.transform.localRotation = Quaternion.Euler(Mathf.SmoothDampAngle(currentBarrelRotation.x,destTurretRotation.x,ref velocityX,minimumTime,maximumSpeed),0.0f,0.0f);

	}
}
