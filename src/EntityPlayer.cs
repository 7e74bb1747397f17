using UnityEngine;

/// <summary>
/// A player's entity, with the player's journal, quests, toolbelt, backpack and worn equipment.
/// </summary>
public class EntityPlayer : EntityAlive
{
    public Skills Skills;

    public PlayerJournal PlayerJournal = new PlayerJournal();

    public QuestJournal QuestJournal;

    /// <summary>The toolbelt, whose focused slot is the item held.</summary>

    public Bag bag = new Bag();

    public Equipment equipment = new Equipment();

    public int Level = 1;

    /// <summary>The blood moon party the player is in tonight; null outside one.</summary>
    public AIDirectorBloodMoonParty bloodMoonParty;

    /// <summary>Keeps the chunks around the player loaded.</summary>
    public ChunkManager.ChunkObserver ChunkObserver;

    public bool IsCrouching;

    /// <summary>How the enemies around sense the player, as the player's stealth reports it.</summary>
    public AIDirector.StealthState StealthState;

    public EntityPlayer()
    {
        this.QuestJournal = new QuestJournal(this);
        this.Skills = new Skills();
        this.Skills.playerEntity = this;
    }

    /// <summary>Where an item the player drops lands: a little in front of the player.</summary>
    public Vector3 GetDropPosition()
    {
        return this.position + new Vector3(0f, 0.5f, 1f);
    }

    /// <summary>Plays a sound at the player. The headless game has no audio output.</summary>
    public void PlayOneShot(string _sound)
    {
    }
}
