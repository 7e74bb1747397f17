using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player that plays on this machine. After a (re)spawn it counts as spawned once the chunk it
/// stands in is loaded; a client then tells the server. It has skill points to spend.
/// </summary>
public class EntityPlayerLocal : EntityPlayer
{
    public int SkillPoints;

    /// <summary>The camera the player looks through (a child of the player's object).</summary>
    public Camera playerCamera;

    /// <summary>The other local players whose markers this player sees.</summary>
    public List<int> trackedFriendEntityIds = new List<int>();

    public PersistentPlayerData persistentPlayerData;

    /// <summary>Adds experience; each level's worth raises the player's level.</summary>
    public void AddExp(int _exp)
    {
        this.ExpToNextLevel -= _exp;
        while (this.ExpToNextLevel <= 0)
        {
            this.Level++;
            this.ExpToNextLevel += this.GetExpForNextLevel();
        }
        this.bPlayerStatsChanged = true;
    }

    /// <summary>The places the player marked on the map.</summary>
    public List<Waypoint> Waypoints = new List<Waypoint>();

    /// <summary>The input of the player on this machine.</summary>
    public PlayerActionsLocal playerInput = new PlayerActionsLocal(0);

    public void Respawn(RespawnType _reason)
    {
        this.Spawned = false;
    }

    /// <summary>The local player is the one its UI shows (the primary UI's for the first).</summary>
    protected override void Start()
    {
        base.Start();
        LocalPlayerUI ui = LocalPlayerUI.GetUIForPlayer(this);
        if (ui != null)
        {
            ui.entityPlayer = this;
        }
        GameManager.Instance.LocalPlayerChanged(this);
    }

    protected void Update()
    {
        World world = GameManager.Instance.World;
        if (this.Spawned || world == null || world.GetChunkFromWorldPos(new Vector3i(this.position)) == null)
        {
            return;
        }
        this.Spawned = true;
        if (world.IsRemote())
        {
            ConnectionManager.Instance.SendToServer(new NetPackageSimpleRPC(this.entityId, SimpleRPCType.OnRespawn), false);
        }
    }
}
