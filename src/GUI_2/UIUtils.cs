using InControl;

namespace GUI_2
{
	/// <summary>Helpers of the in-game UI: the controller button icons and the input style (keyboard and mouse, or a gamepad) they follow, and the keys bound to actions.</summary>
	public static class UIUtils
	{
		public enum ButtonIcon
		{
			FaceButtonSouth,
			FaceButtonEast,
			FaceButtonWest,
			FaceButtonNorth,
			CancelButton,
			LeftStick,
			RightStickLeftRight,
			LeftTrigger,
			RightTrigger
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

		/// <summary>The font of the button glyphs for the input style: a bitmap font, which this UI does not use (every font is TrueType).</summary>
		public static UIFont GetGamepadFont(UIUtils.InputStyle _style)
		{
			return null;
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

		/// <summary>The key bound to the action as the UI shows it ("[E]"), from the second action when the first has none; empty without a binding.</summary>
		public static string GetKeybindString(PlayerAction _action, PlayerAction _secondaryAction)
		{
			foreach (PlayerAction action in new[] { _action, _secondaryAction })
			{
				if (action != null && action.Bindings.Count > 0)
				{
					return "[" + action.Bindings[0].Name + "]";
				}
			}
			return string.Empty;
		}
	}
}
