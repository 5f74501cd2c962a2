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

		public PointerClickEvent OnPointerClickEvent = new PointerClickEvent();
		public float MinimalShift = 0f;


		public Camera CurrentEventCamera { get; set;  }


		private VirtualAxis _horizintalAxis;

		private VirtualAxis _verticalAxis;

		private VirtualAxis _pichAxis;

		private VirtualButton _pressButton;

		private int _lastDragFrameNumber = 0;
		private bool _isCurrentlyTweaking;

		private float releaseTimer;


		void Awake () {
		}

		public void _PressButton(Vector2 fake)
		{
			_pressButton.Press ();
			releaseTimer = 0.01f;
		}

		void OnEnable()
		{
			_horizintalAxis = _horizintalAxis ?? new VirtualAxis (HorizontalAxisName);
			_verticalAxis = _verticalAxis ?? new VirtualAxis (VerticalAxisName);
			_pichAxis = _pichAxis ?? new VirtualAxis (PinchAxisName);
			_pressButton = _pressButton ?? new VirtualButton (PressButtonName);

			CnInputManager.RegisterVirtualAxis (_horizintalAxis);
			CnInputManager.RegisterVirtualAxis (_verticalAxis);
			CnInputManager.RegisterVirtualAxis (_pichAxis);
			CnInputManager.RegisterVirtualButton (_pressButton);
		}

		void OnDisable()
		{
			CnInputManager.UnregisterVirtualAxis (_horizintalAxis);
			CnInputManager.UnregisterVirtualAxis (_verticalAxis);
			CnInputManager.UnregisterVirtualAxis (_pichAxis);
			CnInputManager.UnregisterVirtualButton (_pressButton);

		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if ((ControlMoveAxis & ControlMovementDirection.Horizontal) != 0) {
				_horizintalAxis.Value = eventData.delta.x;
			}
			if ((ControlMoveAxis & ControlMovementDirection.Vertical) != 0) {
				_verticalAxis.Value = eventData.delta.y;
			}
			_lastDragFrameNumber = Time.renderedFrameCount;
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			_isCurrentlyTweaking = false;

			if (!PreserveInertia) {
				_horizintalAxis.Value = 0;
				_verticalAxis.Value = 0;
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			_isCurrentlyTweaking = true;
			OnDrag(eventData);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			OnPointerClickEvent.Invoke(eventData.position);
		}

		public void OnScroll(PointerEventData eventData)
		{
			_pichAxis.Value = eventData.scrollDelta.x;
		}

		void Update()
		{
			if (_pressButton.IsPressed) {
				releaseTimer -= Time.deltaTime;
				if (releaseTimer < 0f) {
					_pressButton.Release ();
				}
			}

			if (_isCurrentlyTweaking && _lastDragFrameNumber < (Time.renderedFrameCount - 2)) {
				_horizintalAxis.Value = 0;
				_verticalAxis.Value = 0;
				_pichAxis.Value = 0;
			}

			if (PreserveInertia && !_isCurrentlyTweaking)
			{
				_horizintalAxis.Value = Mathf.Lerp(_horizintalAxis.Value, 0, Friction * Time.deltaTime);
				_verticalAxis.Value = Mathf.Lerp(_verticalAxis.Value, 0, Friction * Time.deltaTime);
				_pichAxis.Value = Mathf.Lerp(_pichAxis.Value, 0, Friction * Time.deltaTime);
			}
		}
	}

}
