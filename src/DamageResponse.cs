/// <summary>What a hit does to an entity; a ragdoll takes its impulse from it.</summary>
public struct DamageResponse
{
    public bool Fatal;

    public float ImpulseScale;

    public static DamageResponse New(bool _fatal)
    {
        return new DamageResponse { Fatal = _fatal, ImpulseScale = 1f };
    }
}
