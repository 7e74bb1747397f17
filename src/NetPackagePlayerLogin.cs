using System.IO;
using Steamworks;

/// <summary>
/// The first package of a client that connected: who the player is (name and platform id), the game
/// version it runs and the platform's ticket that proves the id. The server keeps them with the client.
/// </summary>
public class NetPackagePlayerLogin : NetPackage
{
    private string playerName;
    private string playerId;
    private string version;
    private byte[] ticket;

    public NetPackagePlayerLogin()
    {
    }

    public NetPackagePlayerLogin(string _playerName, string _playerId, string _version, byte[] _ticket)
    {
        this.playerName = _playerName;
        this.playerId = _playerId;
        this.version = _version;
        this.ticket = _ticket;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.PlayerLogin;
    }

    public override void read(BinaryReader _reader)
    {
        this.playerName = _reader.ReadString();
        this.playerId = _reader.ReadString();
        this.version = _reader.ReadString();
        this.ticket = _reader.ReadBytes(_reader.ReadUInt16());
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(this.playerName);
        _writer.Write(this.playerId);
        _writer.Write(this.version);
        _writer.Write((ushort)this.ticket.Length);
        _writer.Write(this.ticket);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        ulong steamId;
        ulong.TryParse(this.playerId, out steamId);
        this.Sender.playerName = this.playerName;
        this.Sender.playerId = this.playerId;
        this.Sender.ownerId = this.playerId;
        this.Sender.steamId = new CSteamID(steamId);
        this.Sender.authTicket = this.ticket;
        Log.Out("Player login: '{0}' ({1}), version {2}", this.playerName, this.playerId, this.version);
        ModManager.PlayerLogin(this.Sender, this.version);
    }

    public override int GetLength()
    {
        return 20 + this.ticket.Length;
    }
}
