using InControl;

namespace GUI_2
{
	/// <summary>Helpers of the in-game UI.</summary>
	public static class UIUtils
	{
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
