/*
 * Keeps the running game's stats in one static table indexed by EnumGameStats, filled with
 * defaults when the class is first used. Each default fixes its slot's type: SetObject converts
 * new values to it, and the typed getters unbox to it.
 */
using System;
using System.Globalization;

/// <summary>
/// Typed values of the running game, with defaults.
/// </summary>
public static class GameStats
{
    /// <summary>
    /// One slot for each stat below Last; a stat given no default below stays null.
    /// </summary>
    private static readonly object[] values = new object[(int)EnumGameStats.Last];

    static GameStats()
    {
        values[(int)EnumGameStats.AirDropMarker] = false;
        values[(int)EnumGameStats.BlockDurabilityModifier] = 1f;
        values[(int)EnumGameStats.BloodMoonEnemyCount] = 8;
        values[(int)EnumGameStats.DayLightLength] = 18;
        values[(int)EnumGameStats.Difficulty] = 2;
        values[(int)EnumGameStats.EnemyCount] = 0;
        values[(int)EnumGameStats.GameState] = 0;
        values[(int)EnumGameStats.GlobalMessageToShow] = string.Empty;
        values[(int)EnumGameStats.IsCreativeMenuEnabled] = false;
        values[(int)EnumGameStats.IsSpawnEnemies] = true;
        values[(int)EnumGameStats.IsVersionCheckDone] = false;
        values[(int)EnumGameStats.LootTimer] = 0;
        values[(int)EnumGameStats.ZombieHordeMeter] = false;
    }

    public static int GetInt(EnumGameStats _eProperty)
    {
        // Unboxing needs the slot's exact type, so reading a float stat as int throws
        // InvalidCastException.
        return (int)values[(int)_eProperty];
    }

    public static string GetString(EnumGameStats _eProperty)
    {
        return (string)values[(int)_eProperty];
    }

    public static float GetFloat(EnumGameStats _eProperty)
    {
        return (float)values[(int)_eProperty];
    }

    public static bool GetBool(EnumGameStats _eProperty)
    {
        return (bool)values[(int)_eProperty];
    }

    public static void Set(EnumGameStats _eProperty, object _value)
    {
        SetObject(_eProperty, _value);
    }

    public static void SetObject(EnumGameStats _eProperty, object _value)
    {
        // The type comes from the stored value, so a stat needs a default before it is set;
        // Set(BlockDurabilityModifier, 2) stores 2f.
        Type type = values[(int)_eProperty].GetType();
        values[(int)_eProperty] = Convert.ChangeType(_value, type, CultureInfo.InvariantCulture);
    }

    public static object Parse(EnumGameStats _eProperty, string _value)
    {
        // Parses the text as the slot's type without storing it.
        return GamePrefs.ParseValue(values[(int)_eProperty].GetType(), _value);
    }
}
