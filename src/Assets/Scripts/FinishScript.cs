/*
 * Calls GameController.Win when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class FinishScript : MonoBehaviour {


	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			GameController.Win ();
		}
	}

}
