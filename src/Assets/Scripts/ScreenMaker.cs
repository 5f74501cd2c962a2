/*
 * Passes this object's camera to GameController.CaptureScreenshot as soon as it wakes.
 */
using UnityEngine;

public class ScreenMaker : MonoBehaviour {

	void Awake () {
		GameController.CaptureScreenshot (GetComponent<Camera>());

	}
}
