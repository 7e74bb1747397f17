/*
 * Keeps the connected clients in one list and finds them by entity id, player id, network player,
 * Steam id or connection id. Add only appends to the list. Each By... lookup checks its dictionary
 * first, and on a miss it scans the list and stores the match, so the dictionaries fill lazily as
 * caches. Remove and Clear purge the dictionaries along with the list, so later lookups cannot
 * return a client that is no longer held.
 */
using System.Collections.Generic;
using Steamworks;
using UnityEngine;

public class ClientInfoCollection
{
	private List<ClientInfo> list = new List<ClientInfo>();

	private Dictionary<int, ClientInfo> entityIdMap = new Dictionary<int, ClientInfo>();

	private Dictionary<string, ClientInfo> playerIdMap = new Dictionary<string, ClientInfo>();

	private Dictionary<NetworkPlayer, ClientInfo> networkPlayerMap = new Dictionary<NetworkPlayer, ClientInfo>(default(NetworkPlayerEqualityComparer));

	private Dictionary<CSteamID, ClientInfo> steamIdMap = new Dictionary<CSteamID, ClientInfo>();

	private Dictionary<int, ClientInfo> unetConnectionToCInfoMap = new Dictionary<int, ClientInfo>();

	public List<ClientInfo> List => list;

	public int Count => list.Count;

	/// <summary>
	/// Only the list grows here; each lookup dictionary gains an entry on the first successful
	/// By... call for that key.
	/// </summary>
	public void Add(ClientInfo _cInfo)
	{
		list.Add(_cInfo);
	}

	public void Clear()
	{
		list.Clear();
		entityIdMap.Clear();
		playerIdMap.Clear();
		networkPlayerMap.Clear();
		steamIdMap.Clear();
		unetConnectionToCInfoMap.Clear();
	}

	public bool Contains(ClientInfo _cInfo)
	{
		return list.Contains(_cInfo);
	}

	public void Remove(ClientInfo _cInfo)
	{
		list.Remove(_cInfo);
		entityIdMap.Remove(_cInfo.entityId);
		// Dictionary.Remove throws on a null key, so a client without a player id skips this map.
		if (_cInfo.playerId != null)
		{
			playerIdMap.Remove(_cInfo.playerId);
		}
		networkPlayerMap.Remove(_cInfo.networkPlayer);
		// BySteamId never caches Nil, and ByUnetConnectionId never caches negative ids, so there
		// is nothing to remove for those values.
		if (_cInfo.steamId != CSteamID.Nil)
		{
			steamIdMap.Remove(_cInfo.steamId);
		}
		if (_cInfo.unetConnectionId >= 0)
		{
			unetConnectionToCInfoMap.Remove(_cInfo.unetConnectionId);
		}
	}

	/// <summary>
	/// Returns null when no client has the id. A match found by scanning is cached, so the next
	/// call with the same id is a dictionary hit. The list is searched in insertion order, so the
	/// first matching client wins.
	/// </summary>
	public ClientInfo ByEntityId(int _entityId)
	{
		if (entityIdMap.ContainsKey(_entityId))
		{
			return entityIdMap[_entityId];
		}
		for (int i = 0; i < list.Count; i++)
		{
			ClientInfo clientInfo = list[i];
			if (clientInfo.entityId == _entityId)
			{
				entityIdMap.Add(_entityId, clientInfo);
				return clientInfo;
			}
		}
		return null;
	}

	public ClientInfo ByPlayerId(string _playerId)
	{
		if (playerIdMap.ContainsKey(_playerId))
		{
			return playerIdMap[_playerId];
		}
		for (int i = 0; i < list.Count; i++)
		{
			ClientInfo clientInfo = list[i];
			if (clientInfo.playerId == _playerId)
			{
				playerIdMap.Add(_playerId, clientInfo);
				return clientInfo;
			}
		}
		return null;
	}

	public ClientInfo ByNetworkPlayer(NetworkPlayer _netPlayer)
	{
		if (networkPlayerMap.ContainsKey(_netPlayer))
		{
			return networkPlayerMap[_netPlayer];
		}
		for (int i = 0; i < list.Count; i++)
		{
			ClientInfo clientInfo = list[i];
			if (clientInfo.networkPlayer == _netPlayer)
			{
				networkPlayerMap.Add(_netPlayer, clientInfo);
				return clientInfo;
			}
		}
		return null;
	}

	public ClientInfo BySteamId(CSteamID _steamId)
	{
		if (steamIdMap.ContainsKey(_steamId))
		{
			return steamIdMap[_steamId];
		}
		for (int i = 0; i < list.Count; i++)
		{
			ClientInfo clientInfo = list[i];
			if (clientInfo.steamId == _steamId)
			{
				// A Nil match is returned but not cached, so every Nil lookup scans the list.
				if (_steamId != CSteamID.Nil)
				{
					steamIdMap.Add(_steamId, clientInfo);
				}
				return clientInfo;
			}
		}
		return null;
	}

	public ClientInfo ByUnetConnectionId(int _connectionId)
	{
		if (unetConnectionToCInfoMap.ContainsKey(_connectionId))
		{
			return unetConnectionToCInfoMap[_connectionId];
		}
		for (int i = 0; i < list.Count; i++)
		{
			ClientInfo clientInfo = list[i];
			if (clientInfo.unetConnectionId == _connectionId)
			{
				// Negative connection ids are returned but not cached, which matches the guard in
				// Remove.
				if (_connectionId >= 0)
				{
					unetConnectionToCInfoMap.Add(_connectionId, clientInfo);
				}
				return clientInfo;
			}
		}
		return null;
	}
}
