/*
 * Turns pointer drags, scrolls and clicks into the values of three virtual axes and one virtual
 * button, which are registered with CnInputManager only while the component is enabled. Drag
 * deltas go straight into the horizontal and vertical axes, filtered by ControlMoveAxis. A held
 * pointer that stops sending drags has those values cleared in Update. After release, Update eases
 * all three axes toward zero when PreserveInertia is on. OnEnable must run before any handler or
 * Update, because the axes and the button are created there.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CnControls
{
	public class ScrollTouchpad : UnityEngine.MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IDragHandler, IPointerClickHandler
	{
		[System.Serializable]
		public class PointerClickEvent : UnityEvent<Vector2>
		{
		}

		/// <summary>The name given to the horizontal axis</summary>
		public string HorizontalAxisName = "Horizontal";

		/// <summary>The name given to the vertical axis</summary>
		public string VerticalAxisName = "Vertical";

		/// <summary>The name given to the pinch axis</summary>
		public string PinchAxisName = "Mouse ScrollWheel";

		/// <summary>The name given to the button axis</summary>
		public string PressButtonName = "Jump";
		public bool AllowPinch = false;


		/// <summary>Enable inertia after releasing</summary>
		public bool PreserveInertia = true;

		/// <summary>Level of friction (lesser value = more friction)</summary>
		public float Friction = 3;

		/// <summary>Constraints on the joystick movement axis</summary>
		[Tooltip("Constraints on the joystick movement axis")]
		public ControlMovementDirection ControlMoveAxis = ControlMovementDirection.Both;

		/// <summary>
		/// Invoked with the pointer's screen position on every click the touchpad receives.
		/// </summary>
		public PointerClickEvent OnPointerClickEvent = new PointerClickEvent();
		/// <summary>
		/// ScrollTouchpadInputHelper compares this with a squared screen distance, so 25 means a 5
		/// pixel move.
		/// </summary>
		public float MinimalShift = 0f;


		public Camera CurrentEventCamera { get; set;  }


		private VirtualAxis _horizontalAxis;

		private VirtualAxis _verticalAxis;

		private VirtualAxis _pinchAxis;

		private VirtualButton _pressButton;

		private int _lastDragFrameNumber = 0;
		private bool _isCurrentlyTweaking;

		private float releaseTimer;


		void Awake () {
		}

		/// <summary>
		/// The Vector2 argument is ignored, so the method can be added as a listener to
		/// OnPointerClickEvent. The button stays pressed until Update finds the 0.01 s timer below
		/// zero, usually on the next frame.
		/// </summary>
		public void _PressButton(Vector2 fake)
		{
			_pressButton.Press ();
			releaseTimer = 0.01f;
		}

		void OnEnable()
		{
			// The ?? keeps the same instances across disable and enable, so re-registering hands
			// CnInputManager the objects it was given before.
			_horizontalAxis = _horizontalAxis ?? new VirtualAxis (HorizontalAxisName);
			_verticalAxis = _verticalAxis ?? new VirtualAxis (VerticalAxisName);
			_pinchAxis = _pinchAxis ?? new VirtualAxis (PinchAxisName);
			_pressButton = _pressButton ?? new VirtualButton (PressButtonName);

			CnInputManager.RegisterVirtualAxis (_horizontalAxis);
			CnInputManager.RegisterVirtualAxis (_verticalAxis);
			CnInputManager.RegisterVirtualAxis (_pinchAxis);
			CnInputManager.RegisterVirtualButton (_pressButton);
		}

		void OnDisable()
		{
			CnInputManager.UnregisterVirtualAxis (_horizontalAxis);
			CnInputManager.UnregisterVirtualAxis (_verticalAxis);
			CnInputManager.UnregisterVirtualAxis (_pinchAxis);
			CnInputManager.UnregisterVirtualButton (_pressButton);

		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if ((ControlMoveAxis & ControlMovementDirection.Horizontal) != 0) {
				_horizontalAxis.Value = eventData.delta.x;
			}
			if ((ControlMoveAxis & ControlMovementDirection.Vertical) != 0) {
				_verticalAxis.Value = eventData.delta.y;
			}
			// Update reads this frame number to detect a held pointer that has stopped moving.
			_lastDragFrameNumber = Time.renderedFrameCount;
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			_isCurrentlyTweaking = false;

			// Without inertia, release stops movement at once; the pinch axis is left as it is.
			if (!PreserveInertia) {
				_horizontalAxis.Value = 0;
				_verticalAxis.Value = 0;
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			_isCurrentlyTweaking = true;
			// A press also applies the event's delta as a drag.
			OnDrag(eventData);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			OnPointerClickEvent.Invoke(eventData.position);
		}

		public void OnScroll(PointerEventData eventData)
		{
			// Only x is read; the helper puts the pinch distance change or the mouse wheel value
			// there.
			_pinchAxis.Value = eventData.scrollDelta.x;
		}

		void Update()
		{
			if (_pressButton.IsPressed) {
				releaseTimer -= Time.deltaTime;
				if (releaseTimer < 0f) {
					_pressButton.Release ();
				}
			}

			// Example: the last drag came on frame 100 and the current frame is 103; 100 < 101, so
			// the held but still pointer stops driving the axes.
			if (_isCurrentlyTweaking && _lastDragFrameNumber < (Time.renderedFrameCount - 2)) {
				_horizontalAxis.Value = 0;
				_verticalAxis.Value = 0;
				_pinchAxis.Value = 0;
			}

			if (PreserveInertia && !_isCurrentlyTweaking)
			{
				// Lerp uses t = Friction * deltaTime, clamped to 1. At 60 fps with Friction 3, t
				// is 0.05, so 5% of the value goes each frame. Larger Friction values stop the
				// motion sooner.
				_horizontalAxis.Value = Mathf.Lerp(_horizontalAxis.Value, 0, Friction * Time.deltaTime);
				_verticalAxis.Value = Mathf.Lerp(_verticalAxis.Value, 0, Friction * Time.deltaTime);
				_pinchAxis.Value = Mathf.Lerp(_pinchAxis.Value, 0, Friction * Time.deltaTime);
			}
		}
	}

}
