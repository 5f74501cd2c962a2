/*
 * Fills a board's caption, button sprites and click handlers from its public fields when Init is
 * called. It needs children named Caption, LeftButton and RightButton, and each button needs both
 * a Button and an Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardNButtons : MonoBehaviour {

	private Button leftButton;
	private Button rightButton;
	public string caption;
	public Sprite leftButtonSprite;
	public Sprite rightButtonSprite;
	public Button.ButtonClickedEvent leftButtonClick;
	public Button.ButtonClickedEvent rightButtonClick;

	public void Init () {
		transform.Find ("Caption").GetComponent<Text> ().text = caption;
		leftButton = transform.Find ("LeftButton").GetComponent<Button> ();
		rightButton = transform.Find ("RightButton").GetComponent<Button> ();
		leftButton.GetComponent<Image> ().sprite = leftButtonSprite;
		rightButton.GetComponent<Image> ().sprite = rightButtonSprite;
		// Assigning replaces the whole onClick event, so any listeners added earlier are lost.
		leftButton.onClick = leftButtonClick;
		rightButton.onClick = rightButtonClick;
	}

}
