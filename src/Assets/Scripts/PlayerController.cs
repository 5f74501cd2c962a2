/*
 * Drives a CharacterController from CnControls input. The Horizontal and Vertical axes move it
 * relative to its facing, the Pitch axis turns the body about Y, and the Yaw axis tilts the child
 * camera. Vertical velocity builds up from jumps and gravity. Movers shift the player through
 * MoverAffect.
 */
using UnityEngine;
using CnControls;

public class PlayerController : MonoBehaviour {
	public float JumpForce;
	public float MovementSpeed;
	public float GravityValue;
	public float RotationScaler;


	private AudioSource jumpSound;
	private CharacterController player;
	private Camera playerCamera;

	private Vector3 velocity;
	private Vector3 rotationDelta;
	private bool jumpState = false;

	private bool allowJump = true;

	private float pitch = 0;


	// Use this for initialization
	void Start () {
		player = GetComponent<CharacterController>();
		jumpSound = GetComponent<AudioSource>();
		playerCamera = GetComponentInChildren<Camera>();
		
		// These replace the inspector values for these three fields; RotationScaler keeps its
		// inspector value.
		JumpForce = 0.2f;
		MovementSpeed = 9.0f;
		GravityValue = 0.5f;
	}

	public void Jump () {
		if (allowJump) {
			jumpSound.Play ();
			velocity.y += JumpForce;
		}
	}

	public void MoverAffect (Vector3 shift) {
		player.Move(shift);
	}

	// Update is called once per frame
	void Update () {

		// x and z are per-frame displacements with deltaTime already applied, while y carries over
		// between frames.
		velocity.x = MovementSpeed * Time.deltaTime * CnInputManager.GetAxis ("Horizontal");
		velocity.z = MovementSpeed * Time.deltaTime * CnInputManager.GetAxis ("Vertical");
		rotationDelta.y = RotationScaler * Time.deltaTime * CnInputManager.GetAxis ("Pitch");
		rotationDelta.z = RotationScaler * Time.deltaTime * CnInputManager.GetAxis ("Yaw");

		jumpState = CnInputManager.GetButton ("Jump");
		if (jumpState) {
			Jump ();
		}

		pitch += rotationDelta.z;
		transform.rotation *= Quaternion.Euler(0.0f, rotationDelta.y, 0);

		// Clamping just short of 90 degrees stops the camera from tilting past straight up or
		// down.
		if (pitch > 89.9f) {
			pitch = 89.9f;
		}

		if (pitch < -89.9f) {
			pitch = -89.9f;
		}

		playerCamera.transform.localRotation = Quaternion.Euler (-pitch, 0.0f, 0.0f);

		player.Move(transform.rotation * velocity);

		// allowJump is set after the move, so Jump uses the grounded state from the previous
		// frame.
		if (!player.isGrounded) {
			velocity.y -= GravityValue * Time.deltaTime;
			allowJump = false;
		} else {
			// A small negative y keeps pressing the controller down, so it stays grounded.
			velocity.y = -0.0001f;
			allowJump = true;
		}

	}



}
