/*
 * Polls touch and mouse input each frame and replays it as pointer events on the ScrollTouchpad of
 * the same GameObject, through the shared PointerEventDataCache. With a single touch, a finger
 * that begins inside the touchpad rect gets press, drag, click and up calls. Two touches turn the
 * change in finger distance into a scroll. The mouse path runs afterwards in the same frame unless
 * a touch branch returned. LastFingerId is -1 when no gesture is tracked and 255 when the mouse
 * owns it.
 */
using UnityEngine;

namespace CnControls
{
	public class ScrollTouchpadInputHelper : BaseInputHelper
	{
		private ScrollTouchpad _linkedTouchpad;
		private RectTransform _touchpadTouchRect;

		private Vector2 pressPoint;
		private bool isDragging;

		protected override void Awake()
		{
			base.Awake();

			_linkedTouchpad = GetComponent<ScrollTouchpad>();
			// Gives the touchpad the same UI camera that is used here for rect hit tests.
			_linkedTouchpad.CurrentEventCamera = UiRootCamera;

			_touchpadTouchRect = _linkedTouchpad.GetComponent<RectTransform>();
		}

		public void Update()
		{
			//Use touch input
			if (Input.touchCount == 1)
			{
				const int touchIndex = 0;
				Touch prime = CnInputManager.GetTouch(touchIndex);
				PointerEventDataCache.position = prime.position;
				PointerEventDataCache.delta = prime.deltaPosition;

				// A gesture starts only from a touch that begins inside the rect while no other
				// gesture is tracked.
				if (RectTransformUtility.RectangleContainsScreenPoint(_touchpadTouchRect, prime.position, UiRootCamera)
					&& prime.phase == TouchPhase.Began && LastFingerId == -1)
				{
					pressPoint = PointerEventDataCache.position;
					if (isDragging)
						_linkedTouchpad.OnPointerDown(PointerEventDataCache);
					LastFingerId = prime.fingerId;
					return;
				} else if (prime.phase == TouchPhase.Ended && prime.fingerId == LastFingerId)
				{
					// A touch that never passed MinimalShift counts as a click; up is sent either
					// way.
					if (isDragging == false)
						_linkedTouchpad.OnPointerClick(PointerEventDataCache);
					_linkedTouchpad.OnPointerUp(PointerEventDataCache);
					LastFingerId = -1;
					isDragging = false;
					return;
				} else if (prime.phase == TouchPhase.Moved && prime.fingerId == LastFingerId)
				{
					// pressPoint moves only when a drag fires, so small steps add up. Example:
					// with MinimalShift 25 and 4 px per frame, the first step gives 16 and no
					// drag, and the second gives 64 and drags.
					if ((PointerEventDataCache.position - pressPoint).sqrMagnitude >= _linkedTouchpad.MinimalShift)
					{
						pressPoint = PointerEventDataCache.position;
						_linkedTouchpad.OnDrag(PointerEventDataCache);
						isDragging = true;
					}
					return;
				}
			} //Use pinch for scaling
			else if (Input.touchCount == 2)
			{
				Touch touch1 = Input.GetTouch(0);
				Touch touch2 = Input.GetTouch(1);

				Vector2 prePosTouch1 = touch1.position - touch1.deltaPosition;
				Vector2 prePosTouch2 = touch2.position - touch2.deltaPosition;

				float beginTouchMD = (prePosTouch1 - prePosTouch2).magnitude;
				float endTouchMD = (touch1.position - touch2.position).magnitude;

				// The value is positive when the fingers close in. Going from 200 px to 180 px
				// apart gives 20.
				float deltaMD = beginTouchMD - endTouchMD;

				PointerEventDataCache.scrollDelta = new Vector2(deltaMD, 0);
				_linkedTouchpad.OnScroll(PointerEventDataCache);
			}

			//OR use mouse input 
			PointerEventDataCache.position = Input.mousePosition;
			PointerEventDataCache.delta = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
			// The raw mouse axis values are multiplied by 10 before they reach the touchpad axes.
			PointerEventDataCache.delta *= 10;
			if (RectTransformUtility.RectangleContainsScreenPoint(_touchpadTouchRect, PointerEventDataCache.position, UiRootCamera))
			{
				// While the cursor is over the rect, this runs every frame and also writes 0 when
				// the wheel is still.
				PointerEventDataCache.scrollDelta = new Vector2(Input.GetAxis("Mouse ScrollWheel"), 0);
				_linkedTouchpad.OnScroll(PointerEventDataCache);

				if (Input.GetMouseButtonDown(0))
				{
					pressPoint = PointerEventDataCache.position;
					if (isDragging)
						_linkedTouchpad.OnPointerDown(PointerEventDataCache);
					// 255 marks the mouse as the owner of the gesture, apart from touch finger ids
					// and the idle -1.
					LastFingerId = 255;
					return;
				}
			}
			// The release is handled even outside the rect, as long as the press began inside it.
			if (Input.GetMouseButtonUp(0) && LastFingerId == 255)
			{
				if (isDragging == false)
					_linkedTouchpad.OnPointerClick(PointerEventDataCache);
				_linkedTouchpad.OnPointerUp(PointerEventDataCache);
				LastFingerId = -1;
				isDragging = false;
			} else if (Input.GetMouseButton(0) && LastFingerId == 255)
			{
				// Skips frames with no mouse motion. pressPoint is not moved here, so once the
				// cursor is MinimalShift away from the press, every later move drags.
				if (PointerEventDataCache.delta.sqrMagnitude > 0.000000001f)
				{
					if ((PointerEventDataCache.position - pressPoint).sqrMagnitude >= _linkedTouchpad.MinimalShift)
					{
						_linkedTouchpad.OnDrag(PointerEventDataCache);
						isDragging = true;
					}
				}
			}
		}
	}
}
