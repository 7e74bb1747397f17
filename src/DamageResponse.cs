/// <summary>
/// The outcome of damage dealt to an entity.
/// </summary>
public struct DamageResponse
{
    public bool Fatal;

    public static DamageResponse New(bool _fatal)
    {
        return new DamageResponse { Fatal = _fatal };
    }
}
