/// <summary>
/// One spawn entry: a referenced group name, its maximum count, respawn delay in world time, chance
/// to spawn dead, and daytime.
/// </summary>
public class BiomeSpawnEntityGroupData
{
	public BiomeSpawnEntityGroupData(int _maxCount, int _respawndelay, float _spawnDeadChance, EDaytime _daytime)
	{
		this.maxCount = _maxCount;
		this.daytime = _daytime;
		this.respawnDelayInWorldTime = _respawndelay;
		this.spawnDeadChance = _spawnDeadChance;
	}

	public string entityGroupRefName;

	public int maxCount;

	public int respawnDelayInWorldTime;

	public float spawnDeadChance;

	public EDaytime daytime;
}
