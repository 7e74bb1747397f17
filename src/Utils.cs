using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Small helpers shared by the game's code.
/// </summary>
public static class Utils
{
    /// <summary>The folder the game is installed in: the one that holds the data folder.</summary>
    public static string GetApplicationPath()
    {
        return Path.GetDirectoryName(Application.dataPath);
    }

    /// <summary>Puts the object and everything below it on the layer.</summary>
    public static void SetLayerRecursively(GameObject _go, int _layer)
    {
        _go.layer = _layer;
        foreach (Transform child in _go.transform)
        {
            Utils.SetLayerRecursively(child.gameObject, _layer);
        }
    }

    /// <summary>A folder of the game's data (Worlds, GeneratedWorlds...).</summary>
    public static string GetGameDir(string _relative)
    {
        return Path.Combine(Application.dataPath, _relative);
    }

    /// <summary>The files of the folder that match the pattern; none when the folder does not exist.</summary>
    public static IEnumerable<FileInfo> GetDirectory(string _path, string _searchPattern)
    {
        DirectoryInfo dir = new DirectoryInfo(_path);
        return dir.Exists ? dir.GetFiles(_searchPattern) : new FileInfo[0];
    }

    /// <summary>The name without the extension, when it ends with it.</summary>
    public static string RemoveExtension(string _name, string _extension)
    {
        return _name.EndsWith(_extension) ? _name.Substring(0, _name.Length - _extension.Length) : _name;
    }

    /// <summary>Copies _length bytes from the source's position to the target through _buffer.</summary>
    public static void StreamCopy(Stream _source, Stream _target, int _length, byte[] _buffer, bool _bFlush)
    {
        while (_length > 0)
        {
            int read = _source.Read(_buffer, 0, Math.Min(_length, _buffer.Length));
            if (read <= 0)
            {
                throw new EndOfStreamException();
            }
            _target.Write(_buffer, 0, read);
            _length -= read;
        }
        if (_bFlush)
        {
            _target.Flush();
        }
    }

    /// <summary>The file opened for reading, or null when it does not exist.</summary>
    public static Stream OpenFile(string _path)
    {
        return File.Exists(_path) ? new FileStream(_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) : null;
    }

    public static void FileDelete(string _path)
    {
        if (File.Exists(_path))
        {
            File.Delete(_path);
        }
    }

    /// <summary>
    /// The text without its BB codes ([b], [/url], [url=...] ...); with _bKeepColors the colour codes
    /// ([ff0000], [-]) stay.
    /// </summary>
    public static string FilterBbCode(string _text, bool _bKeepColors)
    {
        string codes = @"\[/?(b|i|u|s|c|sub|sup|url(=[^\]]*)?)\]";
        return Regex.Replace(_text, _bKeepColors ? codes : codes + @"|\[([0-9a-fA-F]{6}([0-9a-fA-F]{2})?|-)\]", string.Empty);
    }

    /// <summary>Parses a float written with '.' as the decimal point, whatever the machine's culture.</summary>
    public static float ParseFloat(string _s)
    {
        return float.Parse(_s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    public static bool TryParseFloat(string _s, out float _result)
    {
        return float.TryParse(_s, NumberStyles.Float, CultureInfo.InvariantCulture, out _result);
    }

    /// <summary>"2-5" gives 2 and 5, "3" gives 3 and 3; a leading '-' is the sign of the first number.</summary>
    public static void ParseMinMaxCount<T>(string _s, out T _min, out T _max)
    {
        int dash = _s.IndexOf('-', 1);
        _min = (T)Convert.ChangeType(dash < 0 ? _s.Trim() : _s.Substring(0, dash).Trim(), typeof(T), CultureInfo.InvariantCulture);
        _max = dash < 0 ? _min : (T)Convert.ChangeType(_s.Substring(dash + 1).Trim(), typeof(T), CultureInfo.InvariantCulture);
    }

    /// <summary>"r,g,b" or "r,g,b,a" in bytes; alpha defaults to 255.</summary>
    public static Color32 ParseColor32(string _s)
    {
        string[] parts = _s.Split(',');
        byte a = parts.Length > 3 ? byte.Parse(parts[3].Trim()) : (byte)255;
        return new Color32(byte.Parse(parts[0].Trim()), byte.Parse(parts[1].Trim()), byte.Parse(parts[2].Trim()), a);
    }

    /// <summary>The colour as six hex digits, red first.</summary>
    public static string ColorToHex(Color32 _color)
    {
        return string.Format("{0:X2}{1:X2}{2:X2}", _color.r, _color.g, _color.b);
    }

    public static int FastMin(int _a, int _b)
    {
        return _a < _b ? _a : _b;
    }

    public static float ToCelsius(float _fahrenheit)
    {
        return (_fahrenheit - 32f) * 5f / 9f;
    }

    /// <summary>A hash of the position and seed, the same in every run.</summary>
    public static int HashOfPos(int _x, int _z, int _seed)
    {
        unchecked
        {
            int h = _x * 73856093 ^ _z * 19349663 ^ _seed * 83492791;
            h ^= h >> 13;
            h *= 1274126177;
            return h ^ (h >> 16);
        }
    }

    /// <summary>A random sequence of its own for the position and seed.</summary>
    public static System.Random RandomFromSeedOnPos(int _x, int _z, int _seed)
    {
        return new System.Random(HashOfPos(_x, _z, _seed));
    }

    public static int FastMax(int _a, int _b)
    {
        return _a > _b ? _a : _b;
    }

    public static float FastMax(float _a, float _b)
    {
        return _a > _b ? _a : _b;
    }

    public static float FastAbs(float _v)
    {
        return _v < 0f ? -_v : _v;
    }

    /// <summary>The whole number at or below the value.</summary>
    public static int Fastfloor(float _v)
    {
        return (int)Math.Floor(_v);
    }

    /// <summary>"x,y,z" (with '.' as the decimal point) as a vector.</summary>
    public static Vector3 ParseVector3(string _s)
    {
        string[] parts = _s.Split(',');
        return new Vector3(ParseFloat(parts[0].Trim()), ParseFloat(parts[1].Trim()), ParseFloat(parts[2].Trim()));
    }

    /// <summary>The unit step from a block to its neighbour on the face.</summary>
    public static Vector3 BlockFaceToVector(BlockFace _face)
    {
        switch (_face)
        {
            case BlockFace.Top:
                return Vector3.up;
            case BlockFace.Bottom:
                return Vector3.down;
            case BlockFace.North:
                return Vector3.forward;
            case BlockFace.South:
                return -Vector3.forward;
            case BlockFace.East:
                return Vector3.right;
            case BlockFace.West:
                return -Vector3.right;
        }
        return Vector3.zero;
    }

    public static int Fastfloor(double _v)
    {
        return (int)Math.Floor(_v);
    }

    public static bool IsCollectionEmpty<T>(ICollection<T> _collection)
    {
        return _collection == null || _collection.Count == 0;
    }
}
