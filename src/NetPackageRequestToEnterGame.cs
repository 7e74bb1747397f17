/*
 * Carries no payload. A client sends it to ask to enter the game, and ProcessPackage passes the
 * sender to the callback's RequestToEnterGame.
 */
using System.IO;

public class NetPackageRequestToEnterGame : NetPackage
{
    public NetPackageRequestToEnterGame()
    {
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.RequestToEnterGame;
    }

    /// <summary>
    /// Nothing is read, which matches write adding nothing after base.write.
    /// </summary>
    public override void read(BinaryReader _reader)
    {
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
    }

    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        _netConnectionCallback.RequestToEnterGame(Sender);
    }

    public override int GetLength()
    {
        return 20;
    }
}
