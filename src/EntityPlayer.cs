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
    public Inventory inventory;

    public Bag bag = new Bag();

    public Equipment equipment = new Equipment();

    public int Level = 1;

    /// <summary>The experience the player still needs for the next level.</summary>
    public int ExpToNextLevel;

    /// <summary>How often the player died.</summary>
    public int Died;

    public int KilledZombies;

    public int KilledPlayers;

    public int totalItemsCrafted;

    /// <summary>The metres the player walked.</summary>
    public float distanceWalked;

    /// <summary>The minutes of the player's longest life.</summary>
    public float longestLife;

    /// <summary>The blood moon party the player is in tonight; null outside one.</summary>
    public AIDirectorBloodMoonParty bloodMoonParty;

    /// <summary>Keeps the chunks around the player loaded.</summary>
    public ChunkManager.ChunkObserver ChunkObserver;

    public EntityPlayer()
    {
        this.QuestJournal = new QuestJournal(this);
        this.inventory = new Inventory(this);
        this.Skills = new Skills();
        this.Skills.playerEntity = this;
        this.ExpToNextLevel = this.GetExpForNextLevel();
    }

    /// <summary>The experience the player's next level takes in all.</summary>
    public int GetExpForNextLevel()
    {
        return (int)(Skills.BaseExpToLevel * System.Math.Pow(Skills.ExpMultiplier, this.Level));
    }

    /// <summary>The player dies: one death more.</summary>
    public override void Kill(DamageResponse _dmResponse)
    {
        this.Died++;
        base.Kill(_dmResponse);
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
