/// <summary>
/// A player's entity, with the player's journal.
/// </summary>
public class EntityPlayer : EntityAlive
{
	public PlayerJournal PlayerJournal = new PlayerJournal();
}
