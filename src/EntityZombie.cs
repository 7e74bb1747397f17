/// <summary>A zombie.</summary>
public class EntityZombie : EntityEnemy
{
    /// <summary>Scales its eye height; lowered while it breaks a door at its feet.</summary>
    public float eyeHeightHackMod = 1f;
}
