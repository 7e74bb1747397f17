using UnityEngine;

/// <summary>
/// Only a public parameterless constructor; the class holds no state.
/// </summary>
public class LootFromXml
{
    public LootFromXml() { }
}
