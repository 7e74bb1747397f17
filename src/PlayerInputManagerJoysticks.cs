using System.Collections.Generic;
using System.Linq;
using InControl;

/// <summary>The joysticks among the attached devices.</summary>
public partial class PlayerInputManager
{
	private static IEnumerable<UnityInputDevice> Joysticks
	{
		get
		{
			return InputManager.Devices.OfType<UnityInputDevice>();
		}
	}
}
