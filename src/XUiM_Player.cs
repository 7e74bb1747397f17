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

	/// <summary>How full the player is, 0 to 1.</summary>
	public static float GetFoodPercent(EntityPlayer _player)
	{
		return _player.Stats.Food.Value / _player.Stats.Food.Max;
	}

	public static float GetWaterPercent(EntityPlayer _player)
	{
		return _player.Stats.Water.Value / _player.Stats.Water.Max;
	}
}
