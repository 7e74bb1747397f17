using System.IO;

/// <summary>
/// The wandering hordes' part of the director. It keeps the time of the next feral horde in the
/// director's data; it sends no hordes.
/// </summary>
public class AIDirectorWanderingHordeComponent : AIDirectorComponent
{
    public ulong NextFeralHordeTime;

    /// <summary>Whether a wandering horde is out: none is, since this part sends none.</summary>
    public bool HasAnySpawns
    {
        get { return false; }
    }

    /// <summary>Saves before version 4 kept the time in the fix-up component's place instead.</summary>
    public override void Read(BinaryReader _stream, int _version)
    {
        if (_version >= 4)
        {
            this.NextFeralHordeTime = _stream.ReadUInt64();
        }
    }

    public override void Write(BinaryWriter _stream)
    {
        _stream.Write(this.NextFeralHordeTime);
    }
}
