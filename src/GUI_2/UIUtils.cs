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
			FaceButtonNorth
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
