/*
 * One recorded activity at a block position: its type, a value that adds to its area's activity
 * level, and the world time from which it counts as expired. Write stores it as a version int,
 * three int coordinates, a float, a single type byte and an unsigned 64-bit expiry. Read reads
 * that same layout back.
 */
using System.IO;

public class AIDirectorChunkEvent
{
    private const int kBinaryVersion = 1;

    private float value;

    private EnumAIDirectorChunkEvent eventType;

    private Vector3i position;

    public ulong worldExpiryTime;

    /// <summary>
    /// Used only by Read, which fills in every field from the stream.
    /// </summary>
    private AIDirectorChunkEvent()
    {
    }

    public AIDirectorChunkEvent(EnumAIDirectorChunkEvent _type, Vector3i _position, float _value, ulong _worldExpiryTime)
    {
        eventType = _type;
        position = _position;
        value = _value;
        worldExpiryTime = _worldExpiryTime;
    }

    public EnumAIDirectorChunkEvent Type => eventType;

    public float Value
    {
        get
        {
            return value;
        }
        set
        {
            this.value += value;
        }
    }

    public ulong WorldExpiryTime => worldExpiryTime;

    public Vector3i Position => position;

    public void Write(BinaryWriter _stream)
    {
        _stream.Write(kBinaryVersion);
        _stream.Write(position.x);
        _stream.Write(position.y);
        _stream.Write(position.z);
        _stream.Write(value);
        // The type is narrowed to one byte, so only enum values from 0 to 255 survive a write and
        // read.
        _stream.Write((byte)eventType);
        _stream.Write(worldExpiryTime);
    }

    public static AIDirectorChunkEvent Read(BinaryReader _stream)
    {
        // The version int is consumed to stay in step with Write; its value is not checked.
        _stream.ReadInt32();
        AIDirectorChunkEvent aIDirectorChunkEvent = new AIDirectorChunkEvent();
        aIDirectorChunkEvent.position.x = _stream.ReadInt32();
        aIDirectorChunkEvent.position.y = _stream.ReadInt32();
        aIDirectorChunkEvent.position.z = _stream.ReadInt32();
        aIDirectorChunkEvent.value = _stream.ReadSingle();
        aIDirectorChunkEvent.eventType = (EnumAIDirectorChunkEvent)_stream.ReadByte();
        aIDirectorChunkEvent.worldExpiryTime = _stream.ReadUInt64();
        return aIDirectorChunkEvent;
    }
}
