using System.Globalization;

/// <summary>
/// Small helpers shared by the game's code.
/// </summary>
public static class Utils
{
    public static string ToCultureInvariantString(this float _value)
    {
        return _value.ToString(CultureInfo.InvariantCulture);
    }
}
