/*
 * Holds one typed value per EnumGamePrefs entry in a lazily created singleton, starting from
 * defaults declared in the static constructor. The runtime type of each default fixes that pref's
 * type. That type drives the conversion in SetObject and the parsing in Parse, and the getters
 * unbox the stored object directly. SaveUserIni writes the persistent prefs as name=value lines in
 * invariant culture, and LoadUserIni parses such lines back through Parse and SetObject.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Typed settings with defaults. The client's own options (Options* and Player*) are kept in the
/// user's prefs file by SaveUserIni and read back by LoadUserIni.
/// </summary>
public class GamePrefs
{
    /// <summary>
    /// Describes one pref: the type comes from the default, so 72 makes AirDropFrequency an int,
    /// while "4096" makes CreateLevelDim a string, not a number.
    /// </summary>
    private struct PrefInfo
    {
        public Type type;
        public object defaultValue;
        public bool persistent;

        /// <summary>
        /// The default must not be null because GetType is called on it; string.Empty works.
        /// </summary>
        public PrefInfo(object _default, bool _persistent)
        {
            this.type = _default.GetType();
            this.defaultValue = _default;
            this.persistent = _persistent;
        }
    }

    private static GamePrefs m_Instance;
    /// <summary>
    /// Indexed by the enum cast to int and sized by Last, so Last is only a count and never a pref.
    /// </summary>
    private static readonly PrefInfo[] info = new PrefInfo[(int)EnumGamePrefs.Last];
    /// <summary>
    /// Parallel to info, slot for slot.
    /// </summary>
    private readonly object[] values = new object[(int)EnumGamePrefs.Last];

    /// <summary>
    /// The static constructor runs before Instance can build an object, so info is filled before
    /// the instance constructor copies defaults.
    /// </summary>
    static GamePrefs()
    {
        // The literal's type matters: 0.5f makes OptionsMusicVolumeLevel a float, so GetFloat
        // works on it but GetInt throws InvalidCastException.
        Declare(EnumGamePrefs.AirDropFrequency, 72);
        Declare(EnumGamePrefs.BedrollDeadZoneSize, 15);
        Declare(EnumGamePrefs.CreateLevelDim, "4096");
        Declare(EnumGamePrefs.CreateLevelName, string.Empty);
        Declare(EnumGamePrefs.CreativeMenuEnabled, false);
        Declare(EnumGamePrefs.DebugStopEnemiesMoving, false);
        Declare(EnumGamePrefs.EACEnabled, false);
        Declare(EnumGamePrefs.GameDifficulty, 2);
        Declare(EnumGamePrefs.GameMode, "GameModeSurvival");
        Declare(EnumGamePrefs.GameName, "MyGame");
        Declare(EnumGamePrefs.GameWorld, "Flatland");
        Declare(EnumGamePrefs.HideCommandExecutionLog, 0);
        Declare(EnumGamePrefs.MaxSpawnedZombies, 60);
        Declare(EnumGamePrefs.OptionsMusicVolumeLevel, 0.5f);
        Declare(EnumGamePrefs.OptionsOverallAudioVolumeLevel, 1f);
        Declare(EnumGamePrefs.OptionsPlayerModelTexture, string.Empty);
        Declare(EnumGamePrefs.OptionsReflectedShadows, false);
        Declare(EnumGamePrefs.OptionsReflectionBounces, 1);
        Declare(EnumGamePrefs.OptionsReflectionCullList, string.Empty);
        Declare(EnumGamePrefs.OptionsReflectionFarClip, 1000f);
        Declare(EnumGamePrefs.OptionsReflectionQuality, 1);
        Declare(EnumGamePrefs.OptionsReflectionRefreshMode, "ViaScripting");
        Declare(EnumGamePrefs.OptionsReflectionRefreshRate, 1);
        Declare(EnumGamePrefs.OptionsReflectionShadowDistance, 50f);
        Declare(EnumGamePrefs.OptionsReflectionTimeSlicingMode, "IndividualFaces");
        Declare(EnumGamePrefs.OptionsScreenBoundsValue, 1f);
        Declare(EnumGamePrefs.OptionsTempCelsius, false);
        Declare(EnumGamePrefs.OptionsTreeQuality, 3);
        Declare(EnumGamePrefs.OptionsViewDistance, 6);
        Declare(EnumGamePrefs.PersistentPlayerProfiles, false);
        Declare(EnumGamePrefs.PlayerId, string.Empty);
        Declare(EnumGamePrefs.PlayerLoginNameID, string.Empty);
        Declare(EnumGamePrefs.PlayerName, "Player");
        Declare(EnumGamePrefs.PlayerPassword, string.Empty);
        Declare(EnumGamePrefs.ServerIP, string.Empty);
        Declare(EnumGamePrefs.ServerMaxPlayerCount, 8);
        Declare(EnumGamePrefs.ServerName, "My Game Host");
        Declare(EnumGamePrefs.ServerPassword, string.Empty);
        Declare(EnumGamePrefs.ServerPort, 26900);
        Declare(EnumGamePrefs.TelnetEnabled, false);
        Declare(EnumGamePrefs.TelnetPassword, string.Empty);
        Declare(EnumGamePrefs.TelnetPort, 8081);
    }

    /// <summary>
    /// Sharing the boxed defaults is harmless because setters replace a slot and never mutate the
    /// object in it.
    /// </summary>
    private GamePrefs()
    {
        for (int i = 0; i < this.values.Length; i++)
        {
            this.values[i] = info[i].defaultValue;
        }
    }

    private static void Declare(EnumGamePrefs _pref, object _default)
    {
        string name = _pref.ToString();
        // Persistence follows the name: OptionsViewDistance and PlayerName are saved, ServerPort
        // is not, and PersistentPlayerProfiles is not, since it starts with "Persistent".
        info[(int)_pref] = new PrefInfo(_default, name.StartsWith("Options") || name.StartsWith("Player"));
    }

    public static GamePrefs Instance
    {
        get
        {
            // Created on first access with no locking.
            if (m_Instance == null)
            {
                m_Instance = new GamePrefs();
            }
            return m_Instance;
        }
    }

    /// <summary>The file that holds the client's own options.</summary>
    public static string UserIniPath
    {
        get { return Path.Combine(Application.persistentDataPath, "gameprefs.ini"); }
    }

    /// <summary>The value the pref has until it is set.</summary>
    public static object GetDefault(EnumGamePrefs _eProperty)
    {
        return info[(int)_eProperty].defaultValue;
    }

    public static object GetObject(EnumGamePrefs _eProperty)
    {
        return Instance.values[(int)_eProperty];
    }

    public static string GetString(EnumGamePrefs _eProperty)
    {
        // Invariant culture, so 0.5f becomes "0.5" in any locale; this is the form ParseValue and
        // the ini file expect.
        return Convert.ToString(GetObject(_eProperty), CultureInfo.InvariantCulture);
    }

    public static int GetInt(EnumGamePrefs _eProperty)
    {
        // An unboxing cast, so the stored object must be exactly an int.
        return (int)GetObject(_eProperty);
    }

    public static float GetFloat(EnumGamePrefs _eProperty)
    {
        return (float)GetObject(_eProperty);
    }

    public static bool GetBool(EnumGamePrefs _eProperty)
    {
        return (bool)GetObject(_eProperty);
    }

    public static void Set(EnumGamePrefs _eProperty, string _value)
    {
        SetObject(_eProperty, _value);
    }

    public static void Set(EnumGamePrefs _eProperty, int _value)
    {
        SetObject(_eProperty, _value);
    }

    public static void Set(EnumGamePrefs _eProperty, float _value)
    {
        SetObject(_eProperty, _value);
    }

    public static void Set(EnumGamePrefs _eProperty, bool _value)
    {
        SetObject(_eProperty, _value);
    }

    /// <summary>A value of another type than the setting's is converted, or refused.</summary>
    public static void SetObject(EnumGamePrefs _eProperty, object _value)
    {
        Type type = info[(int)_eProperty].type;
        // Converts to the declared type: "6" becomes 6 for an int pref, and 2.5f becomes 2 because
        // Convert rounds to even. "abc" throws FormatException and leaves the slot unchanged.
        Instance.values[(int)_eProperty] = Convert.ChangeType(_value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Reads a value of the setting's type from text; throws when the text is no such value.</summary>
    public static object Parse(EnumGamePrefs _eProperty, string _value)
    {
        return ParseValue(info[(int)_eProperty].type, _value);
    }

    public static object ParseValue(Type _type, string _value)
    {
        // Any type other than string, bool or float is parsed as int, which covers every default
        // declared above.
        if (_type == typeof(string))
        {
            return _value;
        }
        if (_type == typeof(bool))
        {
            // Case-insensitive, so the "True" that Convert.ToString writes reads back.
            return bool.Parse(_value);
        }
        if (_type == typeof(float))
        {
            return float.Parse(_value, CultureInfo.InvariantCulture);
        }
        return int.Parse(_value, CultureInfo.InvariantCulture);
    }

    public void Save()
    {
        this.SaveUserIni();
    }

    public void SaveUserIni()
    {
        List<string> lines = new List<string>();
        for (int i = 0; i < this.values.Length; i++)
        {
            if (info[i].persistent)
            {
                // Produces lines such as "OptionsViewDistance=6".
                lines.Add(((EnumGamePrefs)i).ToString() + "=" + Convert.ToString(this.values[i], CultureInfo.InvariantCulture));
            }
        }
        // Creates the folder first, because WriteAllLines does not create missing directories.
        Directory.CreateDirectory(Path.GetDirectoryName(UserIniPath));
        // Replaces the whole file, so only persistent prefs remain in it.
        File.WriteAllLines(UserIniPath, lines.ToArray());
    }

    public void LoadUserIni()
    {
        if (!File.Exists(UserIniPath))
        {
            return;
        }
        foreach (string line in File.ReadAllLines(UserIniPath))
        {
            int eq = line.IndexOf('=');
            EnumGamePrefs pref;
            // Skips a line with no '=' or with nothing before it, a name that is not an enum
            // value, the Last sentinel, and any pref that is not saved by SaveUserIni.
            if (eq <= 0 || !Enum.TryParse(line.Substring(0, eq), out pref) || pref == EnumGamePrefs.Last || !info[(int)pref].persistent)
            {
                continue;
            }
            try
            {
                // The value is everything after the first '=', so it may itself contain '='. A
                // parse or conversion failure only logs a warning and keeps the pref's current
                // value.
                SetObject(pref, Parse(pref, line.Substring(eq + 1)));
            }
            catch (Exception)
            {
                Log.Warning("Ignoring unreadable pref line in {0}: {1}", UserIniPath, line);
            }
        }
    }
}
