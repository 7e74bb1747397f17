/// <summary>
/// A player's entity.
/// </summary>
public class EntityPlayer : EntityAlive
{
    public Skills Skills;

    /// <summary>The blood moon party the player is in tonight; null outside one.</summary>
    public AIDirectorBloodMoonParty bloodMoonParty;
}
