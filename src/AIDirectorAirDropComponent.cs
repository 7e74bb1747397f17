using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The director's air drops: every AirDropFrequency game hours (0: never) at 12:00 an air drop
/// starts for the players in the world and runs until its crates have landed. It keeps the crates
/// it spawned and the time of the next drop.
/// </summary>
public class AIDirectorAirDropComponent : AIDirectorComponent
{
    private ulong nextAirDropTime;

    private AIAirDrop activeAirDrop;

    private List<int> supplyCrates = new List<int>();

    public override void InitNewGame()
    {
        this.scheduleNext();
    }

    private void scheduleNext()
    {
        int hours = GamePrefs.GetInt(EnumGamePrefs.AirDropFrequency);
        ulong days = (ulong)Mathf.Max(1, hours / 24);
        ulong day = this.Director.World.worldTime / GameUtils.TicksPerDay;
        this.nextAirDropTime = hours <= 0 ? ulong.MaxValue : (day + days) * GameUtils.TicksPerDay + GameUtils.TicksPerDay / 2;
    }

    public override void Tick(double _dt)
    {
        World world = this.Director.World;
        if (this.activeAirDrop == null && world.worldTime >= this.nextAirDropTime && world.Players.Count > 0)
        {
            this.activeAirDrop = new AIAirDrop(this, world, world.Players.list.ToArray());
            this.scheduleNext();
        }
        if (this.activeAirDrop != null && this.activeAirDrop.Tick((float)_dt))
        {
            this.activeAirDrop = null;
        }
    }

    /// <summary>A crate falling from the position, or null when it could not be made.</summary>
    public EntitySupplyCrate SpawnSupplyCrate(Vector3 _pos)
    {
        EntitySupplyCrate crate = EntityFactory.CreateEntity(EntityClass.FromString("supplyCrate"), _pos) as EntitySupplyCrate;
        if (crate == null)
        {
            return null;
        }
        this.Director.World.SpawnEntityInWorld(crate);
        this.supplyCrates.Add(crate.entityId);
        return crate;
    }

    public void RemoveSupplyCrate(int _entityId)
    {
        this.supplyCrates.Remove(_entityId);
    }

    public override void Read(BinaryReader _stream, int _version)
    {
        if (_version >= 5)
        {
            this.nextAirDropTime = _stream.ReadUInt64();
        }
    }

    public override void Write(BinaryWriter _stream)
    {
        _stream.Write(this.nextAirDropTime);
    }
}
