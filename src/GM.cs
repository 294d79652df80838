using UnityEngine;

public class GM : MonoBehaviour {

	public int stage;
	// Kills that clear the stage, one slot a category; 0 asks for none.
	public int[] criterion = new int[5];

	public static int[] score = new int[5];
	public static int[] numbers = new int[5];

	public void CheckCriterion(int category){
		if(criterion[category] > 0 && numbers[category] == criterion[category]){
			stage++;
		}
	}
}
