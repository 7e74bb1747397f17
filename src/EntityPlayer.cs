/// <summary>
/// A player's entity, with the player's journal and quests.
/// </summary>
public class EntityPlayer : EntityAlive
{
    public Skills Skills;

    public PlayerJournal PlayerJournal = new PlayerJournal();

    public QuestJournal QuestJournal;

    /// <summary>The blood moon party the player is in tonight; null outside one.</summary>
    public AIDirectorBloodMoonParty bloodMoonParty;

    /// <summary>Keeps the chunks around the player loaded.</summary>
    public ChunkManager.ChunkObserver ChunkObserver;

    public EntityPlayer()
    {
        this.QuestJournal = new QuestJournal(this);
        this.entityType = EntityType.Player;
    }
}
