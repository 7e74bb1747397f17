/// <summary>
/// The UI of a player that plays on this machine; a dedicated server has none.
/// </summary>
public class LocalPlayerUI
{
	public static LocalPlayerUI primaryUI;

	public XUi xui = new XUi();

	/// <summary>The windows of the player's UI.</summary>
	public GUIWindowManager windowManager;

	public EntityPlayerLocal entityPlayer;

	public LocalPlayerUI(EntityPlayerLocal _player)
	{
		this.entityPlayer = _player;
		if (primaryUI == null)
		{
			primaryUI = this;
		}
	}

	/// <summary>The UI of the local player, or null when the player has none.</summary>
	public static LocalPlayerUI GetUIForPlayer(EntityPlayerLocal _player)
	{
		return primaryUI != null && _player != null && primaryUI.entityPlayer == _player ? primaryUI : null;
	}

	/// <summary>The UI of the first local player, or null when nobody plays on this machine.</summary>
	public static LocalPlayerUI GetUIForPrimaryPlayer()
	{
		return primaryUI;
	}
}
