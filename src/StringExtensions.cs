/// <summary>
/// Helpers on strings used by the loaders.
/// </summary>
public static class StringExtensions
{
    public static bool EmptyOrNull(this string _s)
    {
        return string.IsNullOrEmpty(_s);
    }
}
