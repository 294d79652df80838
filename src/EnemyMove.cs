/*
 * Only holds the isRange and isLocked flags of an enemy part; it runs no code.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour {

	public bool isRange;
	public bool isLocked;
}
