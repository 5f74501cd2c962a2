using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

	/// <summary>
	/// Throws when no active PlayerController exists, so Say checks for one before reading this.
	/// </summary>
	static Vector3 Player {
		get { return Object.FindObjectOfType<PlayerController> ().transform.position; }
	}

	/// <summary>
	/// The caption is added only while a board is active, and the position only while a player
	/// exists.
	/// </summary>
	static void Say (string step) {
		BoardNButtons board = Object.FindObjectOfType<BoardNButtons> ();
		Console.WriteLine (step + (board ? ": " + board.transform.Find ("Caption").GetComponent<Text> ().text : "") + ", level " + SceneManager.GetActiveScene ().buildIndex + (Object.FindObjectOfType<PlayerController> () ? ", player at " + Player : ""));
	}

	static void Menu () {
		foreach (LevelButton b in Engine.components.OfType<LevelButton> ()) {
			// LevelNumber counts from zero, hence the +1. A locked button is one whose Button is
			// not interactable.
			Console.WriteLine ("menu: level " + (b.LevelNumber + 1) + (b.GetComponent<Button> ().interactable ? " open, shows " + b.transform.Find ("Text").GetComponent<Text> ().text : " locked"));
		}
	}

	/// <summary>
	/// Plays through the menu and both levels and prints the state after each action. Later steps
	/// depend on the layout from Scenes: the finish is 15 units ahead on z, and the hurt object
	/// sits at x -5.
	/// </summary>
	public static void Main () {
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Menu ();
		Host.Click (Engine.components.OfType<LevelButton> ().First ().transform);
		Say ("level started");
		Host.Step (120);
		Say ("the platform carried the player");
		Host.Drag (Host.MovePad, 0, 0.1f, 30);
		Say ("a drag on the move pad walked it forward");
		// With zero motion and zero frames, the mouse is held for one frame and released on the
		// next.
		Host.Drag (Host.MovePad, 0, 0, 0);
		Host.Step (5);
		Say ("a tap jumped, jump sound " + Object.FindObjectOfType<AudioSource> ().isPlaying);
		Host.Step (60);
		Say ("gravity brought it back");
		Host.Drag (Host.LookPad, 0.3f, 0, 10);
		Say ("the look pad turned it to face " + Object.FindObjectOfType<PlayerController> ().transform.rotation * new Vector3 (0, 0, 1));
		Host.Drag (Host.LookPad, -0.3f, 0, 10);
		Host.Click (Host.PauseButton ());
		Say ("paused, timeScale " + Time.timeScale);
		Host.Click (Host.Board ("RightButton"));
		Say ("resumed, timeScale " + Time.timeScale);
		gBanner banner = Object.FindObjectOfType<gBanner> ();
		Say ("banner shown " + banner.canvasBanner.enabled + ", link " + banner.bannerAppURL);
		banner.BtnBanner ();
		Host.Drag (Host.MovePad, 0, 0.1f, 30);
		Host.Step (60);
		// PlayerPrefs is held in memory by the stub, so LastLevel starts at 0 on every run.
		Say ("the player reached the finish, LastLevel " + PlayerPrefs.GetInt ("LastLevel"));
		Host.Click (Host.Board ("RightButton"));
		Say ("next");
		Host.Drag (Host.LookPad, -0.5f, 0, 12);
		Host.Drag (Host.MovePad, 0, 0.1f, 30);
		Host.Step (60);
		Say ("the player walked into the hurt object");
		Host.Click (Host.Board ("RightButton"));
		Say ("restart");
		// This pauses first because the board and its LeftButton come from the pause menu.
		Host.Click (Host.PauseButton ());
		Host.Click (Host.Board ("LeftButton"));
		Menu ();
	}

}
