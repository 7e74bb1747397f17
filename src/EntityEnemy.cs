/// <summary>
/// A hostile entity: zombies and hostile animals.
/// </summary>
public class EntityEnemy : EntityAlive
{
    public bool isFeral;

    /// <summary>Spawned for a horde (a blood moon party's, for one).</summary>
    public bool IsHordeZombie;

    /// <summary>Keeps the chunks around it loaded while set.</summary>
    public bool bIsChunkObserver;

    private EnumSpawnerSource spawnerSource;

    public void SetSpawnerSource(EnumSpawnerSource _spawnerSource)
    {
        this.spawnerSource = _spawnerSource;
    }
}
