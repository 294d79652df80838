// A plain stand-in for the outside mesh-explosion effect, which a renderer draws: it only logs the burst.
using UnityEngine;

public class MeshExploder : MonoBehaviour {

	public void Explode () {
		Debug.Log(gameObject.name + "'s mesh bursts");
	}
}
