using UnityEngine;

public class Shutters : MonoBehaviour {

	public bool closing;
	public float speed = 100.0f;

	void Update () {
		// Each panel slides toward the middle and stops there.
		if(closing){
			foreach(Transform panel in transform){
				panel.localPosition = Vector3.MoveTowards(panel.localPosition,Vector3.zero,speed * Time.deltaTime);
			}
		}
	}
}
