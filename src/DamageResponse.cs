/// <summary>What a hit does to an entity; a ragdoll takes its impulse from it.</summary>
public struct DamageResponse
{
    public float ImpulseScale;

    public static DamageResponse New(bool _fatal)
    {
        return new DamageResponse { ImpulseScale = 1f };
    }
}
