using System;
using System.IO;

/// <summary>
/// Game-wide helpers: world time in days, hours and minutes, and making worlds.
/// </summary>
public static class GameUtils
{
    /// <summary>Why a player is put off the server.</summary>
    public enum EKickReason
    {
        PlatformAuthenticationFailed,
        NotOnWhitelist,
        EacViolation,
        EacBan
    }

    /// <summary>A kick's reason, its code, the end of a ban and the message.</summary>
    public struct KickPlayerData
    {
        public EKickReason reason;
        public int apiResponseEnum;
        public DateTime banUntil;
        public string customReason;

        public KickPlayerData(EKickReason _reason, int _apiResponseEnum, DateTime _banUntil, string _customReason)
        {
            this.reason = _reason;
            this.apiResponseEnum = _apiResponseEnum;
            this.banUntil = _banUntil;
            this.customReason = _customReason;
        }

        public override string ToString()
        {
            return this.reason + (string.IsNullOrEmpty(this.customReason) ? string.Empty : ": " + this.customReason);
        }
    }

    /// <summary>The value of the process's argument -_name=VALUE (ignoring case), or null.</summary>
    public static string GetLaunchArgument(string _name)
    {
        string prefix = "-" + _name + "=";
        foreach (string arg in Environment.GetCommandLineArgs())
        {
            if (arg.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return arg.Substring(prefix.Length);
            }
        }
        return null;
    }

    /// <summary>The root of the model whose collider was hit (tagged E_...): what the collider's RootTransformRef names, else the nearest transform up from it that holds an entity.</summary>
    public static UnityEngine.Transform GetHitRootTransform(string _tag, UnityEngine.Transform _hitTransform)
    {
        RootTransformRef rootRef = _hitTransform.GetComponent<RootTransformRef>();
        if (rootRef != null && rootRef.RootTransform != null)
        {
            return rootRef.RootTransform;
        }
        return RootTransformRefEntity.FindEntityUpwards(_hitTransform);
    }

    /// <summary>World time ticks in one in-game day: 1000 per hour.</summary>
    public const ulong TicksPerDay = 24000;

    /// <summary>Day 1 starts at world time 0.</summary>
    public static int WorldTimeToDays(ulong _worldTime)
    {
        return (int)(_worldTime / TicksPerDay) + 1;
    }

    public static int WorldTimeToHours(ulong _worldTime)
    {
        return (int)(_worldTime / 1000 % 24);
    }

    public static int WorldTimeToMinutes(ulong _worldTime)
    {
        return (int)(_worldTime % 1000 * 60 / 1000);
    }

    /// <summary>The first tick of the given minute (a minute is 16.7 ticks, rounded up so it reads back the same).</summary>
    public static ulong DayTimeToWorldTime(int _day, int _hour, int _min)
    {
        return (ulong)(_day - 1) * TicksPerDay + (ulong)_hour * 1000 + ((ulong)_min * 1000 + 59) / 60;
    }

    /// <summary>
    /// Writes a flat world of _size x _size blocks under Data/Worlds/_name: bedrock, stone, dirt and
    /// a grass top, as map_info.xml lists them for the chunk provider.
    /// </summary>
    public static void CreateEmptyFlatLevel(string _name, int _size)
    {
        string dir = GameIO.GetWorldDir(_name);
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "map_info.xml"),
            "<MapInfo name=\"" + System.Security.SecurityElement.Escape(_name) + "\" size=\"" + _size + "\">\n" +
            "  <layer block=\"terrBedrock\" height=\"1\" />\n" +
            "  <layer block=\"terrStone\" height=\"50\" />\n" +
            "  <layer block=\"terrDirt\" height=\"8\" />\n" +
            "  <layer block=\"terrGrass\" height=\"1\" />\n" +
            "</MapInfo>\n");
    }
}
