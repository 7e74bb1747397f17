/*
 * Each vector travels as 12 bytes, x then y then z: Vector3i as 32-bit integers, Vector3 as 32-bit
 * floats.
 */
using System.IO;
using UnityEngine;

/// <summary>Writes and reads the vectors that packages carry.</summary>
public static class NetworkUtils
{
    public static void Write(BinaryWriter _bw, Vector3i _v)
    {
        _bw.Write(_v.x);
        _bw.Write(_v.y);
        _bw.Write(_v.z);
    }

    public static Vector3i ReadVector3i(BinaryReader _br)
    {
        // Arguments are evaluated left to right, so the three reads take x, y and z in written
        // order.
        return new Vector3i(_br.ReadInt32(), _br.ReadInt32(), _br.ReadInt32());
    }

    public static void Write(BinaryWriter _bw, Vector3 _v)
    {
        _bw.Write(_v.x);
        _bw.Write(_v.y);
        _bw.Write(_v.z);
    }

    public static Vector3 ReadVector3(BinaryReader _br)
    {
        return new Vector3(_br.ReadSingle(), _br.ReadSingle(), _br.ReadSingle());
    }
}
