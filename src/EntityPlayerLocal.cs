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

    /// <summary>Set when the player's stats changed and are to be sent on.</summary>
    public bool bPlayerStatsChanged;

    public DataItem<bool> IsFlyMode = new DataItem<bool>(false);

    /// <summary>The places the player marked on the map.</summary>
    public System.Collections.Generic.List<Waypoint> Waypoints = new System.Collections.Generic.List<Waypoint>();

    /// <summary>The input of the player on this machine.</summary>
    public PlayerActionsLocal playerInput = new PlayerActionsLocal(0);

    public void Respawn(RespawnType _reason)
    {
        this.Spawned = false;
    }

    /// <summary>The local player is the one the primary UI shows.</summary>
    protected void Start()
    {
        if (LocalPlayerUI.primaryUI != null)
        {
            LocalPlayerUI.primaryUI.entityPlayer = this;
        }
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
