/*
 * Sets evacuated when the player comes within radius of this object, but only after Evacuation has
 * given it a vessel and while that vessel exists.
 */
using UnityEngine;

public class Evacuate : MonoBehaviour {

	public float radius = 10.0f;
	public bool evacuated;

	private GameObject vessel;
	private GameObject player;

	void Start () {
		player = GameObject.Find("Player");
	}

	void Update () {
		// Armed only while the falling vessel still stands.
		if(vessel && Vector3.Distance(player.transform.position,transform.position) < radius){
			evacuated = true;
		}
	}

	public void Evacuation(GameObject vessel){
		this.vessel = vessel;
	}
}
