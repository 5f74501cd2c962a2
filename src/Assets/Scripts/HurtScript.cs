/*
 * Ends the game as a loss when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class HurtScript : MonoBehaviour {


	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			GameController.Lose ();
		}
	}

}
