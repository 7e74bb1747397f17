/// <summary>Called when a joining client passed the server's checks.</summary>
public delegate void AuthenticationSuccessfulCallbackDelegate(ClientInfo _cInfo);
