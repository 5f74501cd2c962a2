// Replaces the CN Controls asset's BaseInputHelper: the pointer state an input helper keeps.
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
	public class BaseInputHelper : MonoBehaviour
	{
		protected Camera UiRootCamera;
		protected PointerEventData PointerEventDataCache;
		protected int LastFingerId;

		protected virtual void Awake()
		{
			PointerEventDataCache = new PointerEventData();
			LastFingerId = -1;
		}
	}
}
