/*
 * Fires a copy of the torpedo prefab at the current target every interval seconds, after a first
 * wait of startInterval. When the target object is gone, nextTarget takes its place.
 */
using UnityEngine;

public class TorpedoLauncher : MonoBehaviour {

	public GameObject torpedo;
	public GameObject target;
	public GameObject nextTarget;
	public float startInterval;
	public float interval;
	
	private float count;
	
	private bool start;

	// Use this for initialization
	void Start () {
		start = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(target){
			count += Time.deltaTime;
			// While start is true, count is not reset, so once it passes startInterval the next
			// frame fires at once if count already exceeds interval.
			if(count > interval && !start){
				GameObject torpO = Instantiate(torpedo);
				torpO.transform.position = transform.position;
				torpO.GetComponent<PhotonTorpedoShip>().target = target;
				
				count = 0;
			}else if(count > startInterval){
				start = false;
			}
		}else if(nextTarget){
			target = nextTarget;
			nextTarget = null;
		}
	}
}
