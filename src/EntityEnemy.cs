/// <summary>
/// A hostile entity: zombies and hostile animals.
/// </summary>
public class EntityEnemy : EntityAlive
{
    /// <summary>Spawned for a horde (a blood moon party's, for one).</summary>
    public bool IsHordeZombie;

    /// <summary>Keeps the chunks around it loaded while set.</summary>
    public bool bIsChunkObserver;

    private EnumSpawnerSource spawnerSource;

    public void SetSpawnerSource(EnumSpawnerSource _spawnerSource)
    {
        this.spawnerSource = _spawnerSource;
    }

    /// <summary>How it walks (its class's "WalkType"); sleeper blocks may exclude some.</summary>
    public int GetWalkType()
    {
        EntityClass ec = EntityClass.list[this.entityClass];
        return ec.Properties.Contains("WalkType") ? (int)ec.Properties.GetFloat("WalkType") : 0;
    }
}
