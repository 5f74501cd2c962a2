/*
 * Sets up a level-select button from the saved LastLevel progress. It is unlocked and shows its
 * 1-based number when LevelNumber is at most LastLevel; otherwise it is greyed out with no label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour {

	private Button b;
	private Text t;
	public int LevelNumber;

	void Awake() {
		b = GetComponent<Button> ();
		t = transform.Find ("Text").GetComponent<Text> ();

		Init (LevelNumber);
	}

	void Init(int i) {
		// With no saved progress LastLevel counts as 0, so only LevelNumber 0 is unlocked.
		int lastlevel = PlayerPrefs.HasKey ("LastLevel") ? PlayerPrefs.GetInt ("LastLevel") : 0;

		if (i <= lastlevel) {
			t.text = (i + 1).ToString ();
			b.interactable = true;
			t.gameObject.SetActive (true);
			gameObject.SetActive (true);
		} else {
			b.interactable = false;
			t.gameObject.SetActive (false);
			gameObject.SetActive (true);
		}

		// The scene index is i + 1, so LevelNumber 2 loads scene 3.
		b.onClick.AddListener (() => {
			Application.LoadLevel(i + 1);
		});
	}

}
