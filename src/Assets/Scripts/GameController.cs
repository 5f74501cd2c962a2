/*
 * Builds the input layer and three menu boards (pause, win, lose) from templates in Awake, keeps
 * them in static fields, and switches between them. The instance that ran Awake becomes the static
 * game, and its methods are the button listeners. The static Win and Lose therefore depend on
 * Awake having run in the current scene. Pause, Win and Lose set Time.timeScale to 0 and hide the
 * input layer; UnPause restores both. Levels are scene build indices, with index 0 as the menu;
 * the highest index won is kept in PlayerPrefs under LastLevel.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameController : MonoBehaviour {

	private static GameController game;

	public GameObject _inputTemplate;
	public GameObject _menuTemplate;

	private static GameObject Input;
	private static GameObject PauseMenu;
	private static GameObject WinMenu;
	private static GameObject LoseMenu;

	// Use this for initialization
	void Awake () {
		
		// Time.timeScale survives LoadScene, so a scene left while paused, won or lost would start
		// frozen without this reset.
		Time.timeScale = 1.0f;
		game = this;

		Input = Instantiate(game._inputTemplate);
		InputLayer inputComponent = Input.GetComponent<InputLayer>();

		// Pause runs whenever the input layer raises onPause.
		inputComponent.onPause.AddListener(game.Pause);

		inputComponent.Init();
		Input.SetActive(true);

		// Each board is its own instance of the same template, set up before Init, and each starts
		// hidden. The left button always loads the menu scene.
		PauseMenu = Instantiate(game._menuTemplate);
		BoardNButtons p = PauseMenu.GetComponent<BoardNButtons>();
		p.caption = "PAUSE";
		p.leftButtonSprite = Resources.Load("GUI/but_menu", typeof(Sprite)) as Sprite;
		p.rightButtonSprite = Resources.Load("GUI/but_play", typeof(Sprite)) as Sprite;
		p.leftButtonClick.AddListener(game.GoMenu);
		p.rightButtonClick.AddListener(game.UnPause);
		p.Init();
		PauseMenu.SetActive(false);

		WinMenu = Instantiate(game._menuTemplate);
		p = WinMenu.GetComponent<BoardNButtons>();
		p.caption = "YOU WON";
		p.leftButtonSprite = Resources.Load("GUI/but_menu", typeof(Sprite)) as Sprite;
		p.rightButtonSprite = Resources.Load("GUI/but_next", typeof(Sprite)) as Sprite;
		p.leftButtonClick.AddListener(game.GoMenu);
		p.rightButtonClick.AddListener(game.GoNextLevel);
		p.Init();
		WinMenu.SetActive(false);

		LoseMenu = Instantiate(game._menuTemplate);
		p = LoseMenu.GetComponent<BoardNButtons>();
		p.caption = "YOU LOSE";
		p.leftButtonSprite = Resources.Load("GUI/but_menu", typeof(Sprite)) as Sprite;
		p.rightButtonSprite = Resources.Load("GUI/but_restart", typeof(Sprite)) as Sprite;
		p.leftButtonClick.AddListener(game.GoMenu);
		p.rightButtonClick.AddListener(game.Restart);
		p.Init();
		LoseMenu.SetActive(false);
	}

	void OnDestroy () {
		Input = null;
	}

	public static void Win () {
		// GetInt gives 0 for a missing key. Example: winning scene 3 with a stored 2 saves 3;
		// winning scene 1 later leaves 3.
		int LastLevel = PlayerPrefs.GetInt("LastLevel");
		if (LastLevel < SceneManager.GetActiveScene().buildIndex) {

			PlayerPrefs.SetInt ("LastLevel", SceneManager.GetActiveScene().buildIndex);
		}

		Time.timeScale = 0;
		Input.SetActive (false);
		PauseMenu.SetActive (false);
		WinMenu.SetActive (true);
		LoseMenu.SetActive (false);

		Time.timeScale = 0;
		// Win shows an ad with odds 0.5, while Lose and Pause use 1.0.
		ShowAd (0.5f);
		Time.timeScale = 0;
	}

	public static void Lose () {
		Input.SetActive (false);
		PauseMenu.SetActive (false);
		WinMenu.SetActive (false);
		LoseMenu.SetActive (true);

		Time.timeScale = 0;
		ShowAd (1.0f);
		Time.timeScale = 0;
	}

	public void Pause () {
		ShowAd (1.0f);

		Time.timeScale = 0;
		Input.SetActive (false);
		PauseMenu.SetActive (true);
		WinMenu.SetActive (false);
		LoseMenu.SetActive (false);
	}

	public void UnPause () {

		Time.timeScale = 1;
		Input.SetActive (true);
		PauseMenu.SetActive (false);
		WinMenu.SetActive (false);
		LoseMenu.SetActive (false);
	}

	public void GoMenu () {
		SceneManager.LoadScene(0);
	}

	public void GoNextLevel () {
		// On the last scene in the build nothing happens. With 5 scenes at index 4, 5 < 5 is
		// false.
		if (SceneManager.GetActiveScene ().buildIndex + 1 < SceneManager.sceneCountInBuildSettings) {
		
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
		}
	}

	public void Restart () {
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public static void ShowAd (float possibility) {

		// The float Range includes both ends, so a possibility of 1.0 always passes. The ad is
		// shown only if one is ready.
		if (UnityEngine.Random.Range (0.0f, 1.0f) <= possibility) {
			if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
				
				UnityEngine.Advertisements.Advertisement.Show ();
			}
		}

	}

	/// <summary>
	/// Renders camera c off-screen at 2048x1536, copies the pixels into a texture and writes them
	/// as a PNG numbered by the LastScreenshot counter in PlayerPrefs.
	/// </summary>
	public static void CaptureScreenshot (Camera c) {
		if (!PlayerPrefs.HasKey("LastScreenshot")) {
			PlayerPrefs.SetInt ("LastScreenshot", 0);	
		}

		int screenshotNumber = PlayerPrefs.GetInt ("LastScreenshot");

		RenderTexture renderTexture = new RenderTexture(2048, 1536, 24);
		c.targetTexture = renderTexture;
		c.Render();

		// ReadPixels reads from the active render texture, so it is set first. It and the camera
		// target are cleared afterwards so the camera draws to the screen again.
		RenderTexture.active = renderTexture;

		Texture2D image = new Texture2D(2048, 1536, TextureFormat.RGB24, false);
		image.ReadPixels(new Rect(0, 0, 2048, 1536), 0, 0);

		RenderTexture.active = null;
		c.targetTexture = null;

		byte[] bytes = image.EncodeToPNG();
		File.WriteAllBytes("d:\\Source\\Dropbox\\Public\\screen" + screenshotNumber.ToString() + ".png", bytes);

		// The counter moves on only after the write returns, so a failed write reuses the number.
		PlayerPrefs.SetInt ("LastScreenshot", screenshotNumber+1);
	}

}
