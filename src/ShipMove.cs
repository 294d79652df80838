/*
 * Holds the player's launching flag and lock list; LockOff removes a target and does nothing if it
 * is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipMove : MonoBehaviour {

	public bool isLaunching;
	public List<GameObject> lockedTargets = new List<GameObject>();

	public void LockOff(GameObject target){
		lockedTargets.Remove(target);
	}
}
