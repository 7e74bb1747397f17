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

	public static int GetCoreTemp(EntityPlayer _player)
	{
		return UnityEngine.Mathf.RoundToInt(_player.Stats.CoreTemp.Value);
	}

	public static int GetDeaths(EntityPlayer _player)
	{
		return _player.Died;
	}

	public static float GetFood(EntityPlayer _player)
	{
		return _player.Stats.Food.Value;
	}

	public static float GetWater(EntityPlayer _player)
	{
		return _player.Stats.Water.Value;
	}

	public static int GetWellness(EntityPlayer _player)
	{
		return UnityEngine.Mathf.RoundToInt(_player.Stats.Wellness.Value);
	}

	public static float GetWellnessPercent(EntityPlayer _player)
	{
		return _player.Stats.Wellness.Value / _player.Stats.Wellness.Max;
	}

	public static int GetItemsCrafted(EntityPlayer _player)
	{
		return _player.totalItemsCrafted;
	}

	public static int GetLevel(EntityPlayer _player)
	{
		return _player.Level;
	}

	/// <summary>How far the player is toward the next level, 0 to 1.</summary>
	public static float GetLevelPercent(EntityPlayer _player)
	{
		return 1f - (float)_player.ExpToNextLevel / _player.GetExpForNextLevel();
	}

	public static int GetLongestLife(EntityPlayer _player)
	{
		return (int)_player.longestLife;
	}

	public static int GetPlayerKills(EntityPlayer _player)
	{
		return _player.KilledPlayers;
	}

	public static int GetZombieKills(EntityPlayer _player)
	{
		return _player.KilledZombies;
	}

	public static float GetKMTraveled(EntityPlayer _player)
	{
		return _player.distanceWalked / 1000f;
	}
}
