/*
 * Moves a child named Model through the transforms under Positions, blending from one key point to
 * the next as time runs from 0 to 1 at the given speed. It then either loops or stops at the last
 * point. Each frame it records how far the model moved. When the Model's ColliderNotifier reports
 * a Player staying in contact, that shift is applied to the player so it rides along.
 */
using UnityEngine;
using UnityEngine.Events;
using CnControls;

public class Mover : MonoBehaviour {
	public Transform[] keyPoints;
	public Transform model;

	public float speed;
	public bool loopAnimation;


	private int prePos;
	private int nextPos;

	private float time;

	private Vector3 prePosition;
	private Vector3 shiftDelta;


	void Start() {
		model = transform.Find ("Model");
		if (model) {
			ColliderNotifier colNot = model.gameObject.GetComponent<ColliderNotifier> ();

			if (colNot) {
				colNot.onCollisionStayEvent.AddListener (MovePlayer);
			}
		}

 
		Transform TempPoints = transform.Find ("Positions");

		keyPoints = new Transform[TempPoints.childCount];
		// Starting at the last index makes the first segment run from the last point to point 0.
		prePos = keyPoints.Length - 1;
		nextPos = 0;

		for (int i = 0; i < TempPoints.childCount; i++) {
			keyPoints [i] = TempPoints.GetChild (i);
		}
		prePosition = keyPoints[prePos].transform.position;

	}

	void NextState () {
		if (loopAnimation) {
			prePos = nextPos;
			nextPos = (nextPos + 1) % keyPoints.Length;
			
		} else if (nextPos < keyPoints.Length) {
			prePos = nextPos;
			nextPos++;
		}

		// Subtracting 1 instead of zeroing keeps the overshoot, so 1.05 becomes 0.05.
		time--;
	}

	void MovePlayer (Collider other) {
		if (other.tag == "Player") {
			other.gameObject.GetComponent<PlayerController> ().MoverAffect (shiftDelta);
		}
	}

	void Update () {
		if (!model) {
			return;
		}

		// Once nextPos runs past the end, a non-looping mover stays on its final point.
		if (!loopAnimation && nextPos == keyPoints.Length) {
			model.position = keyPoints[prePos].position;
			model.rotation = keyPoints[prePos].rotation;
		} else {

			time += Time.deltaTime * speed;

			if (time > 1) {

				NextState ();
			}

			// Min keeps the index in range on the frame nextPos steps past the end.
			model.position = Vector3.Lerp (keyPoints[prePos].position, keyPoints[Mathf.Min (nextPos, keyPoints.Length - 1)].position, time);
			model.rotation = Quaternion.Lerp (keyPoints[prePos].rotation, keyPoints[Mathf.Min (nextPos, keyPoints.Length - 1)].rotation, time);
		}

		shiftDelta = model.position - prePosition;
		prePosition = model.position;

	}

}
