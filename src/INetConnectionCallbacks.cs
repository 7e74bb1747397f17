using System.Collections.Generic;

/// <summary>
/// What the packages ask of the game on the side that receives them (the GameManager).
/// </summary>
public interface INetConnectionCallbacks
{
    void RequestToEnterGame(ClientInfo _cInfo);

    void RequestToSpawnPlayer(ClientInfo _cInfo, int _chunkViewDim, PlayerProfile _playerProfile);

    void SetBlocksOnClients(int _exceptThisEntityId, NetPackageSetBlock _package);

    void ChangeBlocks(string _persistentPlayerId, List<BlockChangeInfo> _blocksToChange);

    void SimpleRPC(int _entityId, SimpleRPCType _rpcType, bool _bFromNet, bool _bRemote);
}
