using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Compares network players by value, without boxing.
/// </summary>
public struct NetworkPlayerEqualityComparer : IEqualityComparer<NetworkPlayer>
{
    public bool Equals(NetworkPlayer _a, NetworkPlayer _b)
    {
        return _a == _b;
    }

    public int GetHashCode(NetworkPlayer _player)
    {
        return _player.GetHashCode();
    }
}
