using UnityEngine;

/// <summary>
/// Anything that lives in the world: players, zombies, animals, dropped items.
/// </summary>
public class Entity : MonoBehaviour
{
    public int entityId = -1;

    /// <summary>The id of its EntityClass.</summary>
    public int entityClass;
}
