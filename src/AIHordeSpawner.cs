using UnityEngine;

/// <summary>
/// Spawns a horde from an entity group around a point, one enemy a second while numToSpawn is left
/// and the enemy count is below MaxSpawnedZombies; each goes to look at the point.
/// </summary>
public class AIHordeSpawner
{
    public int numToSpawn;

    /// <summary>Where the horde appears (within the radius).</summary>
    public Vector3 targetPos;

    private World world;

    private string groupName;

    private float radius;

    private double nextSpawn;

    public AIHordeSpawner(World _world, string _groupName, Vector3 _targetPos, float _radius)
    {
        this.world = _world;
        this.groupName = _groupName;
        this.targetPos = _targetPos;
        this.radius = _radius;
    }

    public bool isSpawning
    {
        get { return this.numToSpawn > 0; }
    }

    /// <summary>True once all are spawned.</summary>
    public bool Update(double _dt)
    {
        this.nextSpawn -= _dt;
        if (this.numToSpawn > 0 && this.nextSpawn <= 0 && GameStats.GetInt(EnumGameStats.EnemyCount) < GamePrefs.GetInt(EnumGamePrefs.MaxSpawnedZombies))
        {
            this.nextSpawn = 1.0;
            Vector3 pos;
            if (this.world.GetRandomSpawnPositionMinMaxToPosition(this.targetPos, 0, (int)this.radius, false, out pos))
            {
                EntityEnemy enemy = (EntityEnemy)EntityFactory.CreateEntity(EntityGroups.GetRandomFromGroup(this.groupName), pos);
                enemy.IsHordeZombie = true;
                enemy.SetSpawnerSource(EnumSpawnerSource.Dynamic);
                this.world.SpawnEntityInWorld(enemy);
                enemy.SetInvestigatePosition(this.targetPos, 1200);
                this.numToSpawn--;
            }
        }
        return this.numToSpawn <= 0;
    }

    public void Cleanup()
    {
        this.numToSpawn = 0;
    }
}
