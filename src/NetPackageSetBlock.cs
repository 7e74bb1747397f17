/*
 * Carries a batch of block changes, together with the persistent id of the player who made them
 * and a local player id. On the server, ProcessPackage first relays this same package to clients
 * through SetBlocksOnClients, passing localPlayerThatChanged, and then applies the changes locally
 * through ChangeBlocks. On a client it only applies them.
 */
using System.Collections.Generic;
using System.IO;

public class NetPackageSetBlock : NetPackage
{
    public NetPackageSetBlock()
    {
    }

    public NetPackageSetBlock(PersistentPlayerData _persistentPlayerData, List<BlockChangeInfo> _blockChanges, int _localPlayerThatChanged)
    {
        // Null player data gives a null id. Write turns that into an empty string, and read turns
        // an empty string back into null.
        persistentPlayerId = (_persistentPlayerData == null) ? null : _persistentPlayerData.PlayerId;
        blocksChanged = _blockChanges;
        localPlayerThatChanged = _localPlayerThatChanged;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.SetBlock;
    }

    public override void read(BinaryReader _br)
    {
        persistentPlayerId = _br.ReadString();
        if (persistentPlayerId.Length == 0)
        {
            persistentPlayerId = null;
        }
        // The count is sent as a 16-bit short, so a batch must stay within the short range to come
        // through intact. Read always rebuilds the list from scratch.
        int num = (int)_br.ReadInt16();
        blocksChanged = new List<BlockChangeInfo>();
        for (int i = 0; i < num; i++)
        {
            BlockChangeInfo blockChangeInfo = new BlockChangeInfo();
            blockChangeInfo.Read(_br);
            blocksChanged.Add(blockChangeInfo);
        }
        localPlayerThatChanged = _br.ReadInt32();
    }

    public override void write(BinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write((persistentPlayerId == null) ? string.Empty : persistentPlayerId);
        int count = blocksChanged.Count;
        _bw.Write((short)count);
        for (int i = 0; i < count; i++)
        {
            blocksChanged[i].Write(_bw);
        }
        _bw.Write(localPlayerThatChanged);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (Steam.Network.IsServer)
        {
            // The relay to clients happens before the server applies the changes itself.
            _netConnectionCallback.SetBlocksOnClients(localPlayerThatChanged, this);
            _netConnectionCallback.ChangeBlocks(persistentPlayerId, blocksChanged);
        }
        else
        {
            _netConnectionCallback.ChangeBlocks(persistentPlayerId, blocksChanged);
        }
    }

    public override int GetLength()
    {
        // The size estimate grows with the batch at 16 per change, so 3 changes give 48.
        return blocksChanged.Count * 16;
    }

    private List<BlockChangeInfo> blocksChanged;
    private string persistentPlayerId;
    private int localPlayerThatChanged;
}
