/*
 * Forwards each OnCollisionStay message to the listeners of onCollisionStayEvent, passing them
 * only the other collider.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

public class ColliderNotifier : MonoBehaviour {

	[Serializable]
	public class CollisionStayEvent : UnityEvent<Collider> {
	}

	public CollisionStayEvent onCollisionStayEvent = new CollisionStayEvent();

	void OnCollisionStay (Collision collision) {
		onCollisionStayEvent.Invoke (collision.collider);
	}

}
