using InControl;

namespace GUI_2
{
	/// <summary>The controller button icons and the input style (keyboard and mouse, or a gamepad) they follow.</summary>
	public static class UIUtils
	{
		public enum ButtonIcon
		{
			FaceButtonSouth,
			FaceButtonEast,
			FaceButtonWest,
			FaceButtonNorth,
			CancelButton,
			RightStickLeftRight
		}

		public enum InputStyle
		{
			Keyboard,
			Gamepad,
			Count
		}

		public static string buttonIconAtlasName = UIUtils.GetButtonIconAtlasName(UIUtils.InputStyle.Keyboard);

		/// <summary>A gamepad when the player's menu actions were last used through a device.</summary>
		public static UIUtils.InputStyle GetInputStyle(PlayerActionsLocal _playerInput)
		{
			return _playerInput != null && _playerInput.GUIActions.LastInputType == BindingSourceType.DeviceBindingSource ? UIUtils.InputStyle.Gamepad : UIUtils.InputStyle.Keyboard;
		}

		/// <summary>The button's sprite in the button icon atlases: named after the button.</summary>
		public static string GetSpriteName(UIUtils.ButtonIcon _icon)
		{
			return _icon.ToString();
		}

		public static string GetButtonIconAtlasName(UIUtils.InputStyle _style)
		{
			return "ButtonIcons" + _style;
		}
	}
}
