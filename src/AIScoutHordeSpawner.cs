using UnityEngine;

/// <summary>
/// A scout sent from a horde site to a target: it spawns there from the spawner's group and goes to
/// look at the target. Once it arrives, or spots a player on the way, it calls a horde of 5 to where
/// it stands; it is done when that horde has spawned or the scout died.
/// </summary>
public class AIScoutHordeSpawner
{
    public interface IHordeSpawnRequestHandler
    {
        IHorde CreateHorde(Vector3 _startPos);
    }

    public interface IHorde
    {
        bool isSpawning { get; }

        void SpawnMore(int _size);

        void Destroy();
    }

    private const int kHordeSize = 5;

    private IHordeSpawnRequestHandler handler;

    private Vector3 startPos;

    private Vector3 targetPos;

    private EntityEnemy scout;

    private IHorde horde;

    public AIScoutHordeSpawner(IHordeSpawnRequestHandler _handler, EntitySpawner _spawner, Vector3 _startPos, Vector3 _targetPos, bool _bIsBloodMoon)
    {
        this.handler = _handler;
        this.startPos = _startPos;
        this.targetPos = _targetPos;
    }

    public bool Update(World _world, double _dt)
    {
        if (this.scout == null)
        {
            this.scout = (EntityEnemy)EntityFactory.CreateEntity(EntityGroups.GetRandomFromGroup("zombieScout"), this.startPos);
            this.scout.SetSpawnerSource(EnumSpawnerSource.Dynamic);
            _world.SpawnEntityInWorld(this.scout);
        }
        if (this.horde == null)
        {
            if (this.scout.IsDead() || this.scout.IsDespawned)
            {
                return true;
            }
            this.scout.SetInvestigatePosition(this.targetPos, 1200);
            if (this.scout.GetAttackTarget() is EntityPlayer || this.scout.GetDistanceSq(this.targetPos) < 100f)
            {
                this.horde = this.handler.CreateHorde(this.scout.GetPosition());
                this.horde.SpawnMore(kHordeSize);
            }
            return false;
        }
        return !this.horde.isSpawning;
    }

    public void Cleanup()
    {
        if (this.horde != null)
        {
            this.horde.Destroy();
        }
    }
}
