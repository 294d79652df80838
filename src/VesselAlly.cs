/*
 * Destroys an allied ship after its shield count falls below zero. ReduceShield decrements the
 * count and starts the same 21-burst timing as the enemy vessel, then explodes the child meshes
 * and removes the object, with no scoring.
 */
using UnityEngine;
using System.Collections;

public class VesselAlly : MonoBehaviour {

	public GameObject explode;
	public GameObject preExplode;
	public int shield;
	
	bool destroyed;

	Transform keel;

	// Use this for initialization
	void Start () {
		keel = transform.FindChild("Keel");
		destroyed = false;
	}
	
	public void ReduceShield(){
		
		shield--;
		// With shield 2 the ship survives two hits and breaks up on the third. destroyed stops
		// later hits from starting a second coroutine while the first runs.
		if(shield < 0&&!destroyed){
			StartCoroutine("PreExplode");
			destroyed = true;
		}
	}
	
	IEnumerator PreExplode() {
		float delay = 1.0f;
		for(int i = 0;i < 21;i++){
			GameObject exp = Instantiate(preExplode, keel.position, Quaternion.identity) as GameObject;
			exp.transform.position = new Vector3(keel.position.x + Random.value * keel.localScale.y * keel.parent.localScale.y * 1.5f - Random.value * keel.lossyScale.y, keel.position.y + Mathf.Sin(Mathf.Deg2Rad * (Random.value * 360)) * keel.lossyScale.x, keel.position.z + Mathf.Cos(Mathf.Deg2Rad * (Random.value * 360)) * keel.lossyScale.x);
			yield return new WaitForSeconds(delay);
				
			if(i == 19){
				delay = 1.5f;
				Instantiate(explode, keel.position, Quaternion.identity);
			}else{
				delay = Random.value * 0.5f;
			}
		}
		MeshExploder[] mes = GetComponentsInChildren<MeshExploder>();
		foreach(MeshExploder me in mes){
			me.Explode();
		}
		
		Destroy(gameObject);
	}
}
