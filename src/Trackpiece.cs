/*
 * Holds the trigger object that Loopcontrol turns back on each time it moves this piece forward.
 */
using UnityEngine;

public class Trackpiece : MonoBehaviour {
	public GameObject Triggerobj;

}
