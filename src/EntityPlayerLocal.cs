/// <summary>
/// The player that plays on this machine, with the skill points to spend.
/// </summary>
public class EntityPlayerLocal : EntityPlayer
{
    public int SkillPoints;

    /// <summary>Set when the player's stats changed and are to be sent on.</summary>
    public bool bPlayerStatsChanged;
}
