/// <summary>
/// The window that shows a journal tip to the player.
/// </summary>
public class XUiC_TipWindow
{
	/// <summary>Shows the tip's title to the player; _closeEvent runs when the window closes.</summary>
	public static void ShowTip(string _tip, EntityPlayerLocal _player, ToolTipEvent _closeEvent)
	{
		GameManager.ShowTooltipWithEvent(_player, Localization.Get("jnTip" + _tip + "Name", Localization.QuestPrefix), string.Empty, _closeEvent);
	}
}
