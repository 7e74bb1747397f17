using System.IO;

/// <summary>Reads the values of a world state stream; each Read returns the next value of its argument's type.</summary>
public class WorldState
{
    private BinaryReader reader;

    public WorldState(BinaryReader _reader)
    {
        this.reader = _reader;
    }

    public byte Read(byte _type)
    {
        return this.reader.ReadByte();
    }

    public int Read(int _type)
    {
        return this.reader.ReadInt32();
    }

    public float Read(float _type)
    {
        return this.reader.ReadSingle();
    }
}
