/*
 * Once Init is called, clicks on the PauseButton under PauseHolder raise the onPause event set in
 * the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputLayer : MonoBehaviour {

	private Button pause;
	public Button.ButtonClickedEvent onPause;

	// Use this for initialization
	public void Init () {
		pause = transform.Find ("PauseHolder").Find ("PauseButton").GetComponent<Button> ();
		pause.onClick = this.onPause;
	}

}
