using System;

/// <summary>
/// What a mod's code is handed: the game's events. A mod's DLL implements it once.
/// </summary>
public interface IModApi
{
    void GameAwake();

    void GameStartDone();

    void GameUpdate();

    void GameShutdown();

    void PlayerLogin(ClientInfo _cInfo, string _compatibilityVersion);

    void PlayerSpawning(ClientInfo _cInfo, int _chunkViewDim, PlayerProfile _playerProfile);

    void PlayerSpawnedInWorld(ClientInfo _cInfo, RespawnType _respawnReason, Vector3i _pos);

    void PlayerDisconnected(ClientInfo _cInfo, bool _bShutdown);

    void SavePlayerData(ClientInfo _cInfo, PlayerDataFile _playerDataFile);

    bool ChatMessage(ClientInfo _cInfo, EnumGameMessages _type, String _msg, String _mainName, bool _localizeMain, String _secondaryName, bool _localizeSecondary);

    void CalcChunkColorsDone(Chunk _chunk);
}
