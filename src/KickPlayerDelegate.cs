/// <summary>Called to put a client off the server, with the reason.</summary>
public delegate void KickPlayerDelegate(ClientInfo _cInfo, GameUtils.KickPlayerData _kickData);
