/*
 * Carries a player's creation data from the server to a client, written and read by
 * EntityCreationData with the same flag, and ProcessPackage has the game manager spawn it as the
 * local player.
 */
using System.IO;

/// <summary>The player entity the server spawned for a client; the client spawns it as its local player.</summary>
public class NetPackagePlayerSpawn : NetPackage
{
    private EntityCreationData data;

    public NetPackagePlayerSpawn()
    {
    }

    public NetPackagePlayerSpawn(EntityCreationData _data)
    {
        this.data = _data;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.PlayerSpawn;
    }

    public override void read(BinaryReader _reader)
    {
        this.data = new EntityCreationData();
        this.data.read(_reader, true);
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        this.data.write(_writer, true);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        // With a null world nothing spawns and the package is dropped.
        if (_world != null)
        {
            GameManager.Instance.SpawnLocalPlayer(this.data);
        }
    }

    public override int GetLength()
    {
        return 32;
    }
}
