/*
 * Destroys an enemy vessel once all of its active shield generators are gone. Start counts them,
 * and each ReduceShield call, made by a generator's VisibleSensor when it is destroyed, lowers the
 * count. At zero, a coroutine chosen by gm.stage and category runs a timed series of small
 * explosions around the Keel child, then explodes the child meshes and removes the object. The
 * normal sequence adds to the GM tallies and checks criteria. The fortress sequence shows a
 * warning, closes the shutters and starts evacuation instead.
 */
using UnityEngine;
using System.Collections;

public class Vessel : MonoBehaviour {

	public GameObject explode;
	public GameObject preExplode;
	public GameObject explosionArea;
	public int category;
	public int score;
	public int count;
	public float wait;

	Transform keel;
	
	GameObject HUDControl;
	
	GM gm;

	// Use this for initialization
	void Start () {
		gm = GameObject.Find("GM").GetComponent<GM>();
		HUDControl = GameObject.Find("HUDControl");
		
		// Iterating the transform visits only direct children, so deeper generators are not
		// counted, and counting adds to whatever value count had in the inspector.
		foreach (Transform child in transform){
			if(child.tag == "ShieldGenerator" && child.gameObject.activeInHierarchy){
				count++;
			}
		}
		keel = transform.FindChild("Keel");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ReduceShield(){
		
		count--;
		// Only the exact hit to zero starts a sequence, so later calls drive count negative and
		// start nothing.
		if(count == 0){
			// Outside stage 6 every category uses PreExplode; on stage 6 categories 2 and 3 do, 4
			// takes the fortress sequence, and any other category starts nothing.
			if(gm.stage != 6){
				StartCoroutine("PreExplode");
			}else{
				if(category == 2){
					StartCoroutine("PreExplode");
				}
				if(category == 3){
					StartCoroutine("PreExplode");
				}
				if(category == 4){
					StartCoroutine("FortressPreExplode");
				}
			}
		}
	}
	
	IEnumerator PreExplode() {
		float delay = 1.0f;
		// There are 21 bursts: the first wait is 1 s and later ones are random below 0.5 s. After
		// the burst at i == 19 the main explosion spawns, and the wait before the last burst is
		// 1.5 s.
		for(int i = 0;i < 21;i++){
			GameObject exp = Instantiate(preExplode, keel.position, Quaternion.identity) as GameObject;
			// With keel local y of 10, parent y of 1 and lossy y of 10, x falls between -10 and
			// +15 of the keel. y and z use separate random angles, so each stays within
			// ±lossyScale.x.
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
			
			// One explosionArea spawns at the keel for each MeshExploder found.
			Instantiate(explosionArea, keel.position, keel.rotation);
		}
		VisibleSensor[] vs = GetComponentsInChildren<VisibleSensor>();
		foreach(VisibleSensor v in vs){
			// A score of 0 keeps the sensors out of the tallies. A generator's sensor also calls
			// ReduceShield again, which only takes count below zero.
			v.Destroyed(0,0);
		}
		
		GM.score[2] += score;
		GM.numbers[2] ++;
		gm.CheckCriterion(category);
	
		Destroy(gameObject);
	}
	IEnumerator FortressPreExplode() {
		Color col = new Color(1.0f,0.0f,0.0f,0.8f);
			
		HUDControl.GetComponent<HUDControl>().FrontMessage(col,"EMERGENCY !!\n\nEVACUATE IMMIDIATELY",true);
		
		GameObject.Find("Shutters").GetComponent<Shutters>().closing = true;
		GameObject.Find("EvacuateSensor").GetComponent<Evacuate>().Evacuation(gameObject);
		
		wait = 0;
		float delay = 0.0f;
		
		// wait adds the previous delay, starting from 0, so the first two bursts come without a
		// pause. Bursts stop once the summed delays pass 23.5, each later delay being 0.5 to 1 s.
		while(wait < 25){
			wait += delay;
			Debug.Log(wait);
			GameObject exp = Instantiate(preExplode, keel.position, Quaternion.identity) as GameObject;
			exp.transform.position = new Vector3(keel.position.x + Random.value * keel.localScale.y * keel.parent.localScale.y * 1.5f - Random.value * keel.lossyScale.y, keel.position.y + Mathf.Sin(Mathf.Deg2Rad * (Random.value * 360)) * keel.lossyScale.x, keel.position.z + Mathf.Cos(Mathf.Deg2Rad * (Random.value * 360)) * keel.lossyScale.x);
			yield return new WaitForSeconds(delay);
				
			if(wait > 23.5f){
				Instantiate(explode, keel.position, Quaternion.identity);
				GameObject.Find("Fader2").GetComponent<Fader2>().EraseAll();
				break;
			}else{
				delay = 0.5f + Random.value * 0.5f;
			}
		}
		MeshExploder[] mes = GetComponentsInChildren<MeshExploder>();
		foreach(MeshExploder me in mes){
			me.Explode();
			
			Instantiate(explosionArea, keel.position, keel.rotation);
		}
		VisibleSensor[] vs = GetComponentsInChildren<VisibleSensor>();
		foreach(VisibleSensor v in vs){
			v.Destroyed(0,0);
		}
		// This path adds no score and makes no criterion check, unlike PreExplode.
		HUDControl.GetComponent<HUDControl>().FrontMessageOff();
		Destroy(gameObject);
	}
}
