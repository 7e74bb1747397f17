/// <summary>
/// A player's entity, with the player's journal.
/// </summary>
public class EntityPlayer : EntityAlive
{
    public Skills Skills;

    public PlayerJournal PlayerJournal = new PlayerJournal();

    /// <summary>The blood moon party the player is in tonight; null outside one.</summary>
    public AIDirectorBloodMoonParty bloodMoonParty;
}
