/// <summary>
/// The UI's view of the local player.
/// </summary>
public class XUiM_Player
{
	/// <summary>The primary local player, or null when nobody plays on this machine.</summary>
	public static EntityPlayer GetPlayer()
	{
		LocalPlayerUI ui = LocalPlayerUI.GetUIForPrimaryPlayer();
		return ui == null ? null : ui.entityPlayer;
	}
}
