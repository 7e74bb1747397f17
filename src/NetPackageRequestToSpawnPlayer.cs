/*
 * Sends a client's chunk view size and player profile so that it can ask to spawn its player.
 * ProcessPackage forwards both, along with the sender, to the callback's RequestToSpawnPlayer.
 */
using UnityEngine;

using System.IO;

public class NetPackageRequestToSpawnPlayer : NetPackage
{
    public NetPackageRequestToSpawnPlayer()
    {
    }

    public NetPackageRequestToSpawnPlayer(int _chunkViewDim, PlayerProfile _playerProfile)
    {
        this._chunkViewDim = _chunkViewDim;
        this._playerProfile = _playerProfile;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.RequestToSpawnPlayer;
    }

    public override void read(BinaryReader _reader)
    {
        // The view dimension travels as a 16-bit short and is widened back to int here, so only
        // values that fit in a short come through unchanged.
        _chunkViewDim = _reader.ReadInt16();
        _playerProfile = PlayerProfile.Read(_reader);
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write((short)_chunkViewDim);
        _playerProfile.Write(_writer);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        // No world check is made, because this only needs the callback.
        _netConnectionCallback.RequestToSpawnPlayer(Sender, _chunkViewDim, _playerProfile);
    }

    public override int GetLength()
    {
        return 50;
    }

    private int _chunkViewDim;

    private PlayerProfile _playerProfile;
}
