// Replaces the CN Controls asset's CnInputManager: virtual axes and buttons over Unity's input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CnControls
{
	public static class CnInputManager
	{
		private static readonly List<VirtualAxis> Axes = new List<VirtualAxis>();
		private static readonly List<VirtualButton> Buttons = new List<VirtualButton>();

		public static void RegisterVirtualAxis(VirtualAxis axis)
		{
			Axes.Add(axis);
		}

		public static void UnregisterVirtualAxis(VirtualAxis axis)
		{
			Axes.Remove(axis);
		}

		public static void RegisterVirtualButton(VirtualButton button)
		{
			Buttons.Add(button);
		}

		public static void UnregisterVirtualButton(VirtualButton button)
		{
			Buttons.Remove(button);
		}

		public static float GetAxis(string axisName)
		{
			var axes = Axes.Where(a => a.Name == axisName).ToList();
			return axes.Count == 0 ? Input.GetAxis(axisName) : axes.OrderByDescending(a => Math.Abs(a.Value)).First().Value;
		}

		public static bool GetButton(string buttonName)
		{
			return Buttons.Any(b => b.Name == buttonName && b.IsPressed);
		}

		public static Touch GetTouch(int touchIndex)
		{
			return Input.GetTouch(touchIndex);
		}
	}
}
