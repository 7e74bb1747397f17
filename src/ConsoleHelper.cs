using System;

/// <summary>
/// Reads console arguments that name a player.
/// </summary>
public static class ConsoleHelper
{
    /// <summary>
    /// The connected client that the text names: by its entity id or player id when _considerIds,
    /// else or then by its player name (ignoring case when _ignoreCase); null when none does.
    /// </summary>
    public static ClientInfo ParseParamIdOrName(string _param, bool _considerIds, bool _ignoreCase)
    {
        ClientInfoCollection clients = ConnectionManager.Instance.Clients;
        int entityId;
        if (_considerIds)
        {
            ClientInfo byId = int.TryParse(_param, out entityId) ? clients.ByEntityId(entityId) : null;
            if ((byId = byId ?? clients.ByPlayerId(_param)) != null)
            {
                return byId;
            }
        }
        StringComparison comparison = _ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        return clients.List.Find(_c => string.Equals(_c.playerName, _param, comparison));
    }

    /// <summary>True when the text is a Steam id: 17 digits.</summary>
    public static bool ParseParamSteamIdValid(string _param)
    {
        ulong steamId;
        return _param.Length == 17 && ulong.TryParse(_param, out steamId);
    }
}
