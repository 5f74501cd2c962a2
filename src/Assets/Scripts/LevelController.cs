/*
 * On Awake, initializes the assigned Level and places active copies of the child PlayerObject and
 * FinishObject at its spawn and finish points; the children themselves are left unchanged.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	GameObject playerTemplate;
	GameObject finishTemplate;

	public Level level;

	void Awake () {
		playerTemplate = transform.Find ("PlayerObject").gameObject;
		finishTemplate = transform.Find ("FinishObject").gameObject;

		LoadLevel(level);
	}

	void LoadLevel (Level l) {
		// Init runs before spawnPoint and finishPoint are read.
		l.Init();

		GameObject player = Instantiate (playerTemplate, l.spawnPoint.position, l.spawnPoint.rotation);
		GameObject finish = Instantiate (finishTemplate, l.finishPoint.position, l.finishPoint.rotation);

		player.SetActive (true);
		finish.SetActive (true);
	}

}
