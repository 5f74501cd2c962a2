/*
 * Builds scenes in code rather than from scene files. Index 0 is a menu with two level buttons,
 * and indices 1 and 2 both build the same level. LevelScene creates inactive templates for the
 * input layer and the board and hands them to the GameController. It then adds the level, a player
 * under the LevelController, a moving platform, a hurt object and a banner canvas. Components
 * added during loading are woken after the build only if they are active, so the inactive
 * templates and the player wake later, when they are activated or cloned.
 */
using System;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {

	public static void Register () {
		// Clearing first means a repeated Register still leaves exactly three scenes.
		SceneManager.scenes.Clear ();
		SceneManager.scenes.Add (Menu);
		SceneManager.scenes.Add (LevelScene);
		SceneManager.scenes.Add (LevelScene);
	}

	/// <summary>
	/// With a null parent the object is a root. The stub Transform stores only a world position, so
	/// x and z are absolute and children do not move with their parent.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float z = 0) {
		GameObject g = new GameObject (name, parent ? parent.transform : null);
		g.transform.position = new Vector3 (x, 0, z);
		return g;
	}

	static void Menu () {
		for (int i = 0; i < 2; i++) {
			GameObject button = Make ("Level" + (i + 1));
			button.AddComponent<Button> ();
			button.AddComponent<LevelButton> ().LevelNumber = i;
			Make ("Text", button).AddComponent<Text> ();
		}
	}

	static void LevelScene () {
		GameController game = Make ("GameController").AddComponent<GameController> ();
		GameObject input = game._inputTemplate = Make ("Input");
		input.AddComponent<InputLayer> ();
		// The child names must match the path that Host.PauseButton looks up.
		Make ("PauseButton", Make ("PauseHolder", input)).AddComponent<Button> ();
		Pad (input, "MovePad", "Horizontal", "Vertical", 0);
		// The look pad covers x 400 to 800, so Host.LookPad (600, 300) lands in it, while
		// Host.MovePad (200, 300) lands in the move pad at 0 to 400.
		Pad (input, "LookPad", "Pitch", "Yaw", 400).PreserveInertia = false;
		input.SetActive (false);

		GameObject board = game._menuTemplate = Make ("Board");
		board.AddComponent<BoardNButtons> ();
		Make ("Caption", board).AddComponent<Text> ();
		// The Image is added before the Button because BoardNButtons.Init sets the sprite through
		// GetComponent<Image> on each button.
		Make ("LeftButton", board).AddComponent<Image> ().gameObject.AddComponent<Button> ();
		Make ("RightButton", board).AddComponent<Image> ().gameObject.AddComponent<Button> ();
		board.SetActive (false);

		Level level = Make ("Level").AddComponent<Level> ();
		GameObject trigger = Make ("Trigger", level.gameObject);
		Make ("SpawnPoint", trigger);
		// The finish point is 15 units ahead on z, which the forward drags in Program reach.
		Make ("FinishPoint", trigger, 0, 15);

		LevelController levelController = Make ("LevelController").AddComponent<LevelController> ();
		levelController.level = level;
		GameObject player = Make ("PlayerObject", levelController.gameObject);
		// FinishScript compares the tag against "Player".
		player.tag = "Player";
		player.AddComponent<CharacterController> ();
		player.AddComponent<AudioSource> ();
		player.AddComponent<PlayerController> ().RotationScaler = 90;
		Make ("Camera", player).AddComponent<Camera> ();
		player.SetActive (false);
		Make ("FinishObject", levelController.gameObject).AddComponent<FinishScript> ().gameObject.SetActive (false);

		Mover mover = Make ("Mover").AddComponent<Mover> ();
		mover.speed = 0.5f;
		Make ("Model", mover.gameObject).AddComponent<ColliderNotifier> ();
		GameObject positions = Make ("Positions", mover.gameObject);
		// The platform's positions are at z 4 and at the origin.
		Make ("Far", positions, 0, 4);
		Make ("Near", positions);

		// The hurt object is placed at x -5, away from the forward path, so the player reaches it
		// only after turning.
		Make ("Hurt", null, -5, 0).AddComponent<HurtScript> ();

		Canvas canvas = Make ("BannerCanvas").AddComponent<Canvas> ();
		canvas.enabled = false;
		gBanner banner = canvas.gameObject.AddComponent<gBanner> ();
		banner.canvasBanner = canvas;
		banner.uiBannerImg = Make ("BannerImage", canvas.gameObject).AddComponent<Image> ();
		banner.gamePackageName = "com.example.platformer";
		// This is a file URL to a banners folder beside the executable, and the stub WWW reads
		// file URLs from disk.
		banner.bannerServerURL = new Uri (AppContext.BaseDirectory + "banners/").AbsoluteUri;
	}

	static ScrollTouchpad Pad (GameObject input, string name, string horizontal, string vertical, float x) {
		GameObject g = Make (name, input);
		// The rect is in screen pixels, matching what the stub RectangleContainsScreenPoint tests
		// against.
		g.AddComponent<RectTransform> ().rect = new Rect (x, 0, 400, 600);
		ScrollTouchpad pad = g.AddComponent<ScrollTouchpad> ();
		pad.HorizontalAxisName = horizontal;
		pad.VerticalAxisName = vertical;
		// Clicks on the pad call the pad's own _PressButton.
		pad.OnPointerClickEvent.AddListener (pad._PressButton);
		g.AddComponent<ScrollTouchpadInputHelper> ();
		return pad;
	}

}
