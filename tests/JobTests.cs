/*
 * Tests that drive the game's scenes with xUnit by clicking, dragging and stepping frames through
 * Host, or by sending trigger and collision messages by hand. They then read the outcome from the
 * active scene, PlayerPrefs, the CnInputManager axes and console output. The tests share static
 * state such as Time.timeScale, Console, Input and the current directory, so the assembly
 * attribute turns off parallel runs. Each test starts from the constructor's reset.
 */
using System;
using System.IO;
using System.Linq;
using BigGustave;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {

	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts at build index 1 with no
	/// saved LastLevel.
	/// </summary>
	public JobTests () {
		Scenes.Register ();
		PlayerPrefs.DeleteAll ();
		SceneManager.LoadScene (1);
	}

	static T Find<T> () where T : Component => Object.FindObjectOfType<T> ();
	static Transform Player => Find<PlayerController> ().transform;
	/// <summary>
	/// This only has a value while a board is up, after a pause, a win or a loss.
	/// </summary>
	static string Board => Host.Board ("Caption").GetComponent<Text> ().text;
	static int Scene => SceneManager.GetActiveScene ().buildIndex;
	static float Axis (string name) => CnInputManager.GetAxis (name);

	/// <summary>
	/// Each call swaps Console's writer, so only text written after the call is captured.
	/// </summary>
	static StringWriter Output () {
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		return output;
	}

	[Fact]
	public void LevelStartPlacesTheFinishAndHidesTheBoards () {
		Assert.Equal (new Vector3 (0, 0, 15), Find<FinishScript> ().transform.position);
		Assert.NotNull (Find<InputLayer> ());
		Assert.Null (Find<BoardNButtons> ());
	}

	[Fact]
	public void PauseStopsTimeThenResumesOrGoesToTheMenu () {
		// The drag leaves a horizontal value, so the test can see pausing zero it and resuming
		// bring it back.
		Host.Drag (Host.MovePad, 0.1f, 0, 1);
		Host.Click (Host.PauseButton ());
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("PAUSE", Board);
		Assert.Equal (0, Axis ("Horizontal"));
		Host.Click (Host.Board ("RightButton"));
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Find<BoardNButtons> ());
		Assert.NotEqual (0, Axis ("Horizontal"));
		Host.Click (Host.PauseButton ());
		// The pause board's LeftButton leaves for the menu at build index 0.
		Host.Click (Host.Board ("LeftButton"));
		Assert.Equal (0, Scene);
	}

	[Fact]
	public void FinishWinsRaisesLastLevelAndOpensTheNextLevel () {
		// A bare collider that is not the player must not end the level.
		Find<FinishScript> ().gameObject.SendMessage ("OnTriggerEnter", new GameObject ("Rock").AddComponent<Collider> ());
		Assert.Null (Find<BoardNButtons> ());
		Find<FinishScript> ().gameObject.SendMessage ("OnTriggerEnter", Find<CharacterController> ());
		Assert.Equal ("YOU WON", Board);
		Assert.Equal (1, PlayerPrefs.GetInt ("LastLevel"));
		Host.Click (Host.Board ("RightButton"));
		Assert.Equal (2, Scene);
		// On level 2 the win board's RightButton keeps build index 2, so there is no level after
		// it to open.
		Find<FinishScript> ().gameObject.SendMessage ("OnTriggerEnter", Find<CharacterController> ());
		Host.Click (Host.Board ("RightButton"));
		Assert.Equal (2, Scene);
		Host.Click (Host.Board ("LeftButton"));
		// This replays level 1 from the menu after level 2 was reached, and that win must not
		// lower LastLevel below 2.
		Host.Click (Engine.components.OfType<LevelButton> ().First ().transform);
		Find<FinishScript> ().gameObject.SendMessage ("OnTriggerEnter", Find<CharacterController> ());
		Assert.Equal (2, PlayerPrefs.GetInt ("LastLevel"));
	}

	[Fact]
	public void HurtLosesAndRestartReloadsTheLevel () {
		GameObject hurt = Find<HurtScript> ().gameObject;
		hurt.SendMessage ("OnTriggerEnter", new GameObject ("Rock").AddComponent<Collider> ());
		Assert.Null (Find<BoardNButtons> ());
		hurt.SendMessage ("OnTriggerEnter", Find<CharacterController> ());
		Assert.Equal ("YOU LOSE", Board);
		Host.Click (Host.Board ("RightButton"));
		Assert.Equal (1, Scene);
		// Restarting reloads the level, so the player is back at the origin.
		Assert.Equal (new Vector3 (0, 0, 0), Player.position);
		Find<HurtScript> ().gameObject.SendMessage ("OnTriggerEnter", Find<CharacterController> ());
		Host.Click (Host.Board ("LeftButton"));
		Assert.Equal (0, Scene);
	}

	[Fact]
	public void MenuOpensOnlyTheReachedLevels () {
		// With LastLevel 0 only the first button is open: it shows "1", the second hides its text,
		// and clicking the second does nothing.
		PlayerPrefs.SetInt ("LastLevel", 0);
		SceneManager.LoadScene (0);
		LevelButton[] buttons = Engine.components.OfType<LevelButton> ().ToArray ();
		Assert.Equal ("1", buttons[0].transform.Find ("Text").GetComponent<Text> ().text);
		Assert.False (buttons[1].transform.Find ("Text").gameObject.activeSelf);
		Host.Click (buttons[1].transform);
		Assert.Equal (0, Scene);
		Host.Click (buttons[0].transform);
		Assert.Equal (1, Scene);
	}

	[Fact]
	public void PadsMoveTurnAndJumpThePlayer () {
		Host.Drag (Host.LookPad, 0.3f, 10, 20);
		// The look drag is large enough that the camera's pitch stops at exactly -89.9 degrees.
		Host.Drag (Host.MovePad, 0, 0.1f, 10);
		Assert.True (Player.position.x > 1);
		Assert.Equal (Quaternion.Euler (-89.9f, 0, 0), Player.GetComponentInChildren<Camera> ().transform.rotation);
		AudioSource sound = Player.GetComponent<AudioSource> ();
		// A drag with no movement counts as a tap, which jumps: the sound plays and the player
		// rises.
		Host.Drag (Host.MovePad, 0, 0, 0);
		Assert.True (sound.isPlaying && Player.position.y > 0);
		// The sound is stopped by hand so that the next tap, made while still in the air, can be
		// shown not to jump again.
		sound.isPlaying = false;
		Host.Drag (Host.MovePad, 0, 0, 0);
		Assert.False (sound.isPlaying);
		// After 120 frames the player has landed back at height 0.
		Host.Step (120);
		Assert.Equal (0, Player.position.y);
	}

	[Fact]
	public void PlatformCarriesOnlyThePlayerAndStopsAtItsLastPoint () {
		Mover mover = Find<Mover> ();
		Host.Step (60);
		// The platform receives a collision from a non-player object, and the player must still
		// have been carried past z 1.9.
		mover.model.gameObject.SendMessage ("OnCollisionStay", new Collision { collider = new GameObject ("Rock").AddComponent<Collider> () });
		Assert.True (Player.position.z > 1.9f);
		Host.Step (200);
		Assert.Equal (new Vector3 (0, 0, 0), mover.model.position);
		SceneManager.LoadScene (1);
		// With looping on, the platform is still away from the origin after more frames than the
		// stopping run took.
		Find<Mover> ().loopAnimation = true;
		Host.Step (260);
		Assert.True (Find<Mover> ().model.position.z > 0.5f);
	}

	[Fact]
	public void PadTurnsPointerInputIntoAxes () {
		Host.Drag (Host.MovePad, 0.1f, 0, 1);
		float inertia = Axis ("Horizontal");
		Host.Step (10);
		// Released, the axis keeps decaying: after 10 frames it is below 90% of its value but
		// above 0.01.
		Assert.InRange (Axis ("Horizontal"), 0.01f, inertia * 0.9f);
		// The scroll value reaches the axis only while the mouse is over the look pad, and at
		// (100, 700) it is not.
		Input.mousePosition = new Vector2 (100, 700);
		Input.axes["Mouse ScrollWheel"] = 0.5f;
		Host.Step (1);
		Assert.Equal (0, Axis ("Mouse ScrollWheel"));
		Input.mousePosition = Host.LookPad;
		Host.Step (1);
		Assert.Equal (0.5f, Axis ("Mouse ScrollWheel"));
		// A tap outside the look pad does not press Jump, and a tap on it does.
		Host.Drag (new Vector2 (100, 700), 0, 0, 0);
		Assert.False (CnInputManager.GetButton ("Jump"));
		Host.Drag (Host.LookPad, 0, 0, 0);
		Assert.True (CnInputManager.GetButton ("Jump"));
		ScrollTouchpad pad = Find<ScrollTouchpad> ();
		// With Vertical control and no inertia, the touch with delta (3, 1) gives Vertical exactly
		// 1 and Horizontal below 1.
		pad.ControlMoveAxis = ControlMovementDirection.Vertical;
		pad.PreserveInertia = false;
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended }) {
			Input.touches = new[] { new Touch { position = Host.MovePad, deltaPosition = new Vector2 (3, 1), phase = phase } };
			Host.Step (1);
			if (phase == TouchPhase.Moved) {
				Assert.True (Axis ("Horizontal") < 1);
				Assert.Equal (1, Axis ("Vertical"));
			}
		}
		Input.touches = new Touch[0];
		// No frame is stepped here, so the Ended touch has already reset Vertical to 0.
		Assert.Equal (0, Axis ("Vertical"));
	}

	[Fact]
	public void AdShowsWhenTheDrawIsWithinThePossibility () {
		StringWriter output = Output ();
		// The stub's IsReady is always true, so only the draw decides: a chance of 0 shows nothing
		// and a chance of 1 shows an ad.
		GameController.ShowAd (0);
		Assert.Equal ("", output.ToString ());
		GameController.ShowAd (1);
		Assert.Contains ("Advertisement", output.ToString ());
	}

	[Fact]
	public void BannerShowsAListedBannerAndOpensItsLink () {
		gBanner banner = Find<gBanner> ();
		// The banner is still hidden after 30 frames and shown by 70. It loads a 320-wide image
		// and points at one of the listed apps.
		Host.Step (30);
		Assert.False (banner.canvasBanner.enabled);
		Host.Step (40);
		Assert.True (banner.canvasBanner.enabled);
		Assert.Equal (320, banner.uiBannerImg.sprite.texture.width);
		Assert.Contains (banner.bannerAppURL, new[] { "com.example.runner", "com.example.puzzle" });
		StringWriter output = Output ();
		banner.BtnBanner ();
		Assert.Contains ("market://details?id=" + banner.bannerAppURL, output.ToString ());
		Assert.False (banner.canvasBanner.enabled);
	}

	[Fact]
	public void ScreenMakerWritesNumberedScreenshots () {
		// Each ScreenMaker writes a numbered 2048×1536 PNG into the current directory. The
		// directory is restored and the folder deleted afterwards, so later tests are not
		// affected.
		string folder = Directory.CreateTempSubdirectory ().FullName;
		Directory.SetCurrentDirectory (folder);
		for (int i = 0; i < 2; i++) {
			new GameObject ("Camera").AddComponent<Camera> ().gameObject.AddComponent<ScreenMaker> ();
		}
		string[] files = Directory.GetFiles (folder).OrderBy (f => f).ToArray ();
		Assert.EndsWith ("screen1.png", files[1]);
		Png png = Png.Open (File.ReadAllBytes (files[0]));
		Assert.Equal (2048 * 1536, png.Width * png.Height);
		Directory.SetCurrentDirectory (AppContext.BaseDirectory);
		Directory.Delete (folder, true);
	}

}
