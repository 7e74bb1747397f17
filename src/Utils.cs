using System.Globalization;
using System.IO;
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

    public static string ToCultureInvariantString(this float _value)
    {
        return _value.ToString(CultureInfo.InvariantCulture);
    }
}
