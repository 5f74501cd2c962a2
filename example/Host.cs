/*
 * Runs the stub engine frame by frame for a scripted playthrough and fakes the trigger and
 * collision messages that the stub engine never sends. Step advances fixed 1/60 s frames. After
 * each frame it sends OnTriggerEnter to hurt and finish objects within one unit of the active
 * CharacterController, and OnCollisionStay to mover models within one unit of it horizontally
 * while the player is below y 0.1. Drag holds the mouse for one frame before setting the axes,
 * moves for the given number of frames, then releases. Click and the two finders reach buttons
 * through fixed child names.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host {

	public static readonly Vector2 MovePad = new Vector2 (200, 300);
	public static readonly Vector2 LookPad = new Vector2 (600, 300);
	/// <summary>
	/// This set is never cleared, so each hurt or finish component receives OnTriggerEnter at most
	/// once.
	/// </summary>
	static readonly HashSet<Component> inside = new HashSet<Component> ();

	public static void Step (int frames) {
		for (int i = 0; i < frames; i++) {
			Engine.Frame (1 / 60f);
			CharacterController player = Object.FindObjectOfType<CharacterController> ();
			if (!player) {
				continue;
			}
			foreach (Component t in Engine.components.Where (c => (c is HurtScript || c is FinishScript) && c.gameObject.activeInHierarchy).ToArray ()) {
				// Add returns false for a component already in the set, so the message goes out
				// only on first contact.
				if ((t.transform.position - player.transform.position).magnitude < 1 && inside.Add (t)) {
					t.gameObject.SendMessage ("OnTriggerEnter", player);
				}
			}
			foreach (Mover m in Engine.components.OfType<Mover> ().Where (m => m.model).ToArray ()) {
				Vector3 d = m.model.position - player.transform.position;
				// For example, a model at (0,0,3) and a player at (0,0.05,2.5) are 0.5 apart on
				// the ground plane, which counts as contact.
				if (new Vector3 (d.x, 0, d.z).magnitude < 1 && player.transform.position.y < 0.1f) {
					m.model.gameObject.SendMessage ("OnCollisionStay", new Collision { collider = player });
				}
			}
		}
	}

	public static void Drag (Vector2 at, float x, float y, int frames) {
		Input.mousePosition = at;
		Input.mouseHeld = true;
		// This first frame has the mouse held and no axes, so GetMouseButtonDown sees the press
		// before any motion does.
		Step (1);
		Input.axes["Mouse X"] = x;
		Input.axes["Mouse Y"] = y;
		Step (frames);
		Input.axes.Clear ();
		Input.mouseHeld = false;
		Step (1);
	}

	public static void Click (Transform button) {
		button.GetComponent<Button> ().OnPointerClick (new PointerEventData ());
	}

	public static Transform PauseButton () {
		return Object.FindObjectOfType<InputLayer> ().transform.Find ("PauseHolder").Find ("PauseButton");
	}

	public static Transform Board (string child) {
		return Object.FindObjectOfType<BoardNButtons> ().transform.Find (child);
	}

}
