/*
 * Activates a level and finds its SpawnPoint and FinishPoint, both looked up under a child named
 * Trigger.
 */
using UnityEngine;

public class Level : MonoBehaviour {

	public Transform spawnPoint;
	public Transform finishPoint;

	public void Init () {
		gameObject.SetActive (true);
		spawnPoint = transform.Find ("Trigger").Find ("SpawnPoint");
		finishPoint = transform.Find ("Trigger").Find ("FinishPoint");
	}

}
