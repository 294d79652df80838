/*
 * Moves at speed units a second toward its target, then calls the target's VesselAlly.ReduceShield
 * and destroys itself; it also destroys itself once the target is gone.
 */
using UnityEngine;

public class PhotonTorpedoShip : MonoBehaviour {

	public GameObject target;
	public float speed = 20.0f;

	void Update () {
		if(target){
			Vector3 aim = target.transform.position;
			transform.position = Vector3.MoveTowards(transform.position,aim,speed * Time.deltaTime);
			if(Vector3.Distance(transform.position,aim) < 0.01f){
				target.GetComponent<VesselAlly>().ReduceShield();
				Destroy(gameObject);
			}
		}else{
			Destroy(gameObject);
		}
	}
}
