/*
 * Gives every IModApi callback an empty default, so a mod's API class can derive from it and
 * override only the events it handles. ChatMessage defaults to true, which ModManager.ChatMessage
 * treats as letting later mods receive the message too.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public abstract class ModApiAbstract : IModApi
{
    public ModApiAbstract()
    {
    }

    public virtual void GameAwake()
    {
    }

    public virtual void GameStartDone()
    {
    }

    public virtual void GameUpdate()
    {
    }

    public virtual void GameShutdown()
    {
    }

    public virtual void PlayerLogin(ClientInfo _cInfo, string _compatibilityVersion)
    {
    }

    public virtual void PlayerSpawning(ClientInfo _cInfo, int _chunkViewDim, PlayerProfile _playerProfile)
    {
    }

    public virtual void PlayerSpawnedInWorld(ClientInfo _cInfo, RespawnType _respawnReason, Vector3i _pos)
    {
    }

    public virtual void PlayerDisconnected(ClientInfo _cInfo, bool _bShutdown)
    {
    }

    public virtual void SavePlayerData(ClientInfo _cInfo, PlayerDataFile _playerDataFile)
    {
    }

    public virtual bool ChatMessage(ClientInfo _cInfo, EnumGameMessages _type, String _msg, String _mainName, bool _localizeMain, String _secondaryName, bool _localizeSecondary)
    {
        return true;
    }

    public virtual void CalcChunkColorsDone(Chunk _chunk)
    {
    }
}
