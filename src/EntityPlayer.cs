using UnityEngine;

/// <summary>
/// A player's entity, with the player's journal and quests, toolbelt (the entity's inventory), backpack
/// and worn equipment, stealth (light and noise, ticked by the player and saved with it) and bedroll
/// positions. Its position comes from the player's side, so
/// the world does not move it.
/// </summary>
public class EntityPlayer : EntityAlive
{
    public Skills Skills;

    public PlayerJournal PlayerJournal = new PlayerJournal();

    public QuestJournal QuestJournal;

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

    public int GetLevel()
    {
        return this.Level;
    }

    /// <summary>The blood moon party the player is in tonight; null outside one.</summary>
    public AIDirectorBloodMoonParty bloodMoonParty;

    /// <summary>Keeps the chunks around the player loaded.</summary>
    public ChunkManager.ChunkObserver ChunkObserver;

    /// <summary>A field, as the stealth state is changed in place.</summary>
    public PlayerStealth Stealth;

    /// <summary>0 standing, 1 walking, 2 running.</summary>
    public int MovementState;

    public bool IsCrouching;

    /// <summary>How the enemies around sense the player, as its stealth's tick sets it.</summary>
    public AIDirector.StealthState StealthState;

    public int gameStage = 1;

    /// <summary>Where the player's bedrolls lie.</summary>
    public EntityBedrollPositionList SpawnPoints;

    public EntityPlayer()
    {
        this.QuestJournal = new QuestJournal(this);
        this.entityType = EntityType.Player;
        this.SpawnPoints = new EntityBedrollPositionList(this);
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

    public override void OnUpdateEntity()
    {
        if (this.world != null && !this.IsDead())
        {
            this.Stealth.Tick(this, 1);
        }
    }

    public int GetModelLayer()
    {
        return this.gameObject.layer;
    }

    /// <summary>Puts the player's object (and, unless _bOnlyRoot, its children) on the layer.</summary>
    public void SetModelLayer(int _layer, bool _bOnlyRoot)
    {
        foreach (Transform t in _bOnlyRoot ? new[] { this.transform } : this.GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.layer = _layer;
        }
    }
}
