using UnityEngine;

public class TargetSight : MonoBehaviour {

	public GameObject target;

	void Update () {
		// Behind the camera the screen point's z is negative, which VisibleSensor reads.
		if(target){
			transform.position = Camera.main.WorldToScreenPoint(target.transform.position);
		}
	}
}
