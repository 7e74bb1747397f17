/// <summary>
/// Who runs a console command: the local game, a remote player, or a console connection.
/// </summary>
public struct CommandSenderInfo
{
    public bool IsLocalGame;
    public ClientInfo RemoteClientInfo;
    public IConsoleConnection NetworkConnection;
}
