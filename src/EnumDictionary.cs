using System.Collections.Generic;

/// <summary>A dictionary keyed by an enum.</summary>
public class EnumDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TKey : struct
{
}
