using System.Collections.Generic;
using System.IO;

/// <summary>
/// A container that can be locked: its owner (the platform id of the player who placed it), whether
/// it is locked, and the players the owner let in.
/// </summary>
public abstract class TileEntitySecure : TileEntityLootContainer
{
	private string owner = string.Empty;

	private bool locked;

	private List<string> allowedUsers = new List<string>();

	protected TileEntitySecure(Chunk _chunk) : base(_chunk)
	{
	}

	public void SetOwner(string _playerId)
	{
		this.owner = _playerId;
		this.setModified();
	}

	public string GetOwner()
	{
		return this.owner;
	}

	public bool IsOwner(string _playerId)
	{
		return this.owner == _playerId;
	}

	/// <summary>The owner and the players the owner let in.</summary>
	public bool IsUserAllowed(string _playerId)
	{
		return this.IsOwner(_playerId) || this.allowedUsers.Contains(_playerId);
	}

	public bool IsLocked()
	{
		return this.locked;
	}

	public void SetLocked(bool _isLocked)
	{
		this.locked = _isLocked;
		this.setModified();
	}

	public override void read(BinaryReader _br, StreamModeRead _eStreamMode)
	{
		base.read(_br, _eStreamMode);
		this.owner = _br.ReadString();
		this.locked = _br.ReadBoolean();
		this.allowedUsers.Clear();
		for (int i = _br.ReadInt32(); i > 0; i--)
		{
			this.allowedUsers.Add(_br.ReadString());
		}
	}

	public override void write(BinaryWriter _bw, StreamModeWrite _eStreamMode)
	{
		base.write(_bw, _eStreamMode);
		_bw.Write(this.owner);
		_bw.Write(this.locked);
		_bw.Write(this.allowedUsers.Count);
		foreach (string user in this.allowedUsers)
		{
			_bw.Write(user);
		}
	}
}
