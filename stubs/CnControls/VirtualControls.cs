// Replaces the CN Controls asset's VirtualAxis and VirtualButton.
namespace CnControls
{
	public class VirtualAxis
	{
		public string Name { get; private set; }
		public float Value { get; set; }

		public VirtualAxis(string name)
		{
			Name = name;
		}
	}

	public class VirtualButton
	{
		public string Name { get; private set; }
		public bool IsPressed { get; private set; }

		public VirtualButton(string name)
		{
			Name = name;
		}

		public void Press()
		{
			IsPressed = true;
		}

		public void Release()
		{
			IsPressed = false;
		}
	}
}
