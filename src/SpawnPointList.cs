/*
 * Keeps saved respawn locations as a list, finds one by block position, and picks one at random,
 * optionally within a distance band around a reference point. Reading replaces the contents. The
 * stream starts with a version byte and an int count.
 */
using System.IO;
using System;
using UnityEngine;

public class SpawnPointList : System.Collections.Generic.List<SpawnPoint>
{
	public SpawnPointList()
	{
	}

	/// <summary>
	/// Linear search comparing block positions; returns the first match or null.
	/// </summary>
	public SpawnPoint Find(Vector3i _blockPos)
	{
		for (int i = 0; i < this.Count; i++)
		{
			SpawnPoint spawnPoint = this[i];
			if (spawnPoint.spawnPosition.ToBlockPos().Equals(_blockPos))
			{
				return spawnPoint;
			}
		}
		return null;
	}

	/// <summary>
	/// Without a reference point, any entry may be returned. With one, up to 50 random picks are
	/// tried for a distance between the bounds, and if none fits, the entry nearest the reference
	/// is returned. With the default bounds of 0 and 0, only a point exactly at the reference
	/// matches. An empty list returns SpawnPosition.Undef.
	/// </summary>
	public virtual SpawnPosition GetRandomSpawnPosition(Vector3? _refPosition = null, int _minDistance = 0, int _maxDistance = 0)
	{
		if (this.Count > 0)
		{
			if (_refPosition == null)
			{
				return this[UnityEngine.Random.Range(0, this.Count)].spawnPosition;
			}
			for (int i = 0; i < 50; i++)
			{
				SpawnPosition spawnPosition = this[UnityEngine.Random.Range(0, this.Count)].spawnPosition;
				Vector3 vector = spawnPosition.position - _refPosition.Value;
				float magnitude = vector.magnitude;
				if (magnitude >= (float)_minDistance && magnitude <= (float)_maxDistance)
				{
					return spawnPosition;
				}
			}
			float num = float.MaxValue;
			int num2 = -1;
			int j = 0;
			while (j < this.Count)
			{
				SpawnPosition spawnPosition2 = this[j].spawnPosition;
				float magnitude2 = (spawnPosition2.position - _refPosition.Value).magnitude;
				if (magnitude2 < num)
				{
					num = magnitude2;
					num2 = j;
				}
				j++;
			}
			if (num2 != -1)
			{
				return this[num2].spawnPosition;
			}
		}
		return SpawnPosition.Undef;
	}

	/// <summary>
	/// A null source leaves the list unchanged. Otherwise existing entries are cleared before
	/// reading.
	/// </summary>
	public void Read(WorldState worldStateObject)
	{
		if (worldStateObject == null)
		{
			return;
		}
		this.Clear();
		uint version = worldStateObject.Read((byte)0);
		int num = worldStateObject.Read(default(int));
		for (int i = 0; i < num; i++)
		{
			SpawnPoint spawnPoint = new SpawnPoint();
			spawnPoint.Read(worldStateObject, version);
			this.Add(spawnPoint);
		}
	}

	public void Read(BinaryReader _br)
	{
		if (_br == null)
		{
			return;
		}
		this.Clear();
		uint version = _br.ReadByte();
		int num = _br.ReadInt32();
		for (int i = 0; i < num; i++)
		{
			SpawnPoint spawnPoint = new SpawnPoint();
			spawnPoint.Read(_br, version);
			this.Add(spawnPoint);
		}
	}

	public void Write(BinaryWriter _bw)
	{
		_bw.Write((byte)SpawnPointList.version);
		_bw.Write(this.Count);
		for (int i = 0; i < this.Count; i++)
		{
			this[i].Write(_bw);
		}
	}

	/// <summary>
	/// Written as one byte by Write. Read passes the stored value to each entry.
	/// </summary>
	private static uint version = 2U;
}
