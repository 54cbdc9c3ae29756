/*
 * Picks a random value from 1 to 4 in Awake and exposes this instance through a static field.
 */
using UnityEngine;

public class AI_RandomCreate : MonoBehaviour {

	public int Rand;
	public static AI_RandomCreate obj;

	void Awake(){

		obj = this;

		int oldval = 0;

		Rand = Random.Range (1,5);

		while (Rand == oldval) {
		
			Rand = Random.Range (1,5);
		}

	}



}
