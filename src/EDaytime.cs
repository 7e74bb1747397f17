/// <summary>
/// When a spawn entry applies; the names are used as suffixes of group names ("group_Night").
/// </summary>
public enum EDaytime
{
    Any,
    Day,
    Night
}
