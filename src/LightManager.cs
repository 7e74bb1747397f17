/// <summary>
/// The light that falls on entities. Without a renderer it is the sky's: full by day, a moonlit
/// 0.3 at night.
/// </summary>
public static class LightManager
{
    /// <summary>The light at the entity, 0 to 1.</summary>
    public static float GetLightLevel(int _entityId)
    {
        World world = GameManager.Instance == null ? null : GameManager.Instance.World;
        return world == null || world.IsDaytime() ? 1f : 0.3f;
    }
}
