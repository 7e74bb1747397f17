/*
 * Replicates a texture change on one face of one block. The server sends the package onward and
 * then applies it itself, while a client only applies it, through
 * GameManager.SetBlockTextureClient.
 */
using System.IO;

public class NetPackageSetBlockTexture : NetPackage
{
    public NetPackageSetBlockTexture()
    {
    }

    public NetPackageSetBlockTexture(Vector3i _blockPos, BlockFace _blockFace, int _idx, int _playerIdThatChanged)
    {
        blockPos = _blockPos;
        blockFace = _blockFace;
        // The index is stored as a byte, so only 0 to 255 come through unchanged; for example, 260
        // becomes 4.
        idx = (byte)_idx;
        playerThatChanged = _playerIdThatChanged;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.SetBlockTexture;
    }

    public override void read(BinaryReader _br)
    {
        blockPos = NetworkUtils.ReadVector3i(_br);
        // The face and the index each travel as a single byte.
        blockFace = (BlockFace)_br.ReadByte();
        idx = _br.ReadByte();
        playerThatChanged = _br.ReadInt32();
    }

    public override void write(BinaryWriter _bw)
    {
        base.write(_bw);
        NetworkUtils.Write(_bw, blockPos);
        _bw.Write((byte)blockFace);
        _bw.Write(idx);
        _bw.Write(playerThatChanged);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (Steam.Network.IsServer)
            SingletonMonoBehaviour<ConnectionManager>.Instance.SendPackage(this, false, -1, this.playerThatChanged);
        GameManager.Instance.SetBlockTextureClient(blockPos, blockFace, idx);
    }

    public override int GetLength()
    {
        return 14;
    }

    private Vector3i blockPos;

    private BlockFace blockFace;

    private byte idx;

    private int playerThatChanged;
}
