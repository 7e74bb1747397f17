/// <summary>
/// Helpers on strings used by the loaders and the UI.
/// </summary>
public static class StringExtensions
{
    public static bool EmptyOrNull(this string _s)
    {
        return string.IsNullOrEmpty(_s);
    }

    /// <summary>A space before each capital that follows a small letter: "zombieBoe" gives "zombie Boe".</summary>
    public static string SeparateCamelCase(this string _s)
    {
        return System.Text.RegularExpressions.Regex.Replace(_s, "([a-z])([A-Z])", "$1 $2");
    }
}
