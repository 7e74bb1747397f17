/*
 * Holds one respawn location with a team number and a game-mode marker. It reads this from world
 * state or a binary stream and writes it back in the same order: position, team, mode.
 * Constructors taking a position set the mode marker to -1, while the parameterless one, used
 * before reading, sets 0.
 */
using System.IO;
using UnityEngine;

public class SpawnPoint
{
	public SpawnPosition spawnPosition;

	public int team;

	public int activeInGameMode;

	public SpawnPoint()
	{
		this.spawnPosition = SpawnPosition.Undef;
		this.team = 0;
		this.activeInGameMode = 0;
	}

	public SpawnPoint(Vector3i _blockPos)
	{
		this.spawnPosition = new SpawnPosition(_blockPos, 0f);
		this.team = 0;
		this.activeInGameMode = -1;
	}

	public SpawnPoint(Vector3 _position, float _heading)
	{
		this.spawnPosition = new SpawnPosition(_position, _heading);
		this.team = 0;
		this.activeInGameMode = -1;
	}

	public void Read(WorldState worldStateObject, uint _version)
	{
		this.spawnPosition.Read(worldStateObject, _version);
		this.team = worldStateObject.Read(default(int));
		this.activeInGameMode = worldStateObject.Read(default(int));
	}

	public void Read(BinaryReader _br, uint _version)
	{
		this.spawnPosition.Read(_br, _version);
		this.team = _br.ReadInt32();
		this.activeInGameMode = _br.ReadInt32();
	}

	public void Write(BinaryWriter _bw)
	{
		this.spawnPosition.Write(_bw);
		_bw.Write(this.team);
		_bw.Write(this.activeInGameMode);
	}

	/// <summary>
	/// Hashes by block position only, so two points in the same block hash alike whatever their
	/// heading, team or mode.
	/// </summary>
	public override int GetHashCode()
	{
		return this.spawnPosition.ToBlockPos().GetHashCode();
	}
}
