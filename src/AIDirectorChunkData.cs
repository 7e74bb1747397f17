/*
 * Keeps the activity events of one map area together with the running sum of their values.
 * AddEvent adds to the sum. ExpireEvents drops events that are past their expiry and rebuilds the
 * sum from the events that remain, and ClearEvents zeroes both. Write and Read store the sum and
 * the events in the same order.
 */
using System.Collections.Generic;
using System.IO;

public class AIDirectorChunkData
{
    public static int kBinaryVersion = 1;

    private float activityLevel;

    private List<AIDirectorChunkEvent> events = new List<AIDirectorChunkEvent>();

    public float ActivityLevel => activityLevel;

    public void Write(BinaryWriter _stream)
    {
        _stream.Write(kBinaryVersion);
        _stream.Write(activityLevel);
        _stream.Write(events.Count);
        for (int i = 0; i < events.Count; i++)
        {
            events[i].Write(_stream);
        }
    }

    public void Read(BinaryReader _stream, int outerVersion)
    {
        // The version is read only to keep the stream aligned; its value is not used.
        _stream.ReadInt32();
        activityLevel = _stream.ReadSingle();
        events.Clear();
        int num = _stream.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            events.Add(AIDirectorChunkEvent.Read(_stream));
        }
    }

    public void AddEvent(AIDirectorChunkEvent _chunkEvent)
    {
        activityLevel += _chunkEvent.Value;
        events.Add(_chunkEvent);
    }

    /// <summary>
    /// Rebuilds activityLevel from scratch. For example, events of 40 expiring at 100 and 30
    /// expiring at 200, checked at world time 150, leave only the 30 event and a level of 30. An
    /// expiry equal to the world time counts as expired.
    /// </summary>
    public void ExpireEvents(ulong _worldTime)
    {
        activityLevel = 0f;
        int num = 0;
        AIDirectorChunkEvent aIDirectorChunkEvent;
        while (num < events.Count)
        {
            aIDirectorChunkEvent = events[num];
            if (_worldTime >= aIDirectorChunkEvent.WorldExpiryTime)
            {
                events.RemoveAt(num);
                continue;
            }
            activityLevel += aIDirectorChunkEvent.Value;
            num++;
        }
    }

    public void ClearEvents()
    {
        activityLevel = 0f;
        events.Clear();
    }

    /// <summary>
    /// Returns the event with the highest Value, the earliest one on ties, and null when there are
    /// no events.
    /// </summary>
    public AIDirectorChunkEvent GetMostInterestingEvent()
    {
        AIDirectorChunkEvent aIDirectorChunkEvent = null;
        int i = 0;
        while (i < events.Count)
        {
            if (aIDirectorChunkEvent == null)
            {
                aIDirectorChunkEvent = events[i];
            }
            else if (events[i].Value > aIDirectorChunkEvent.Value)
            {
                aIDirectorChunkEvent = events[i];
            }
            i++;
        }
        return aIDirectorChunkEvent;
    }
}
