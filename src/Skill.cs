using System.Collections.Generic;
using System.IO;

/// <summary>
/// A skill from skills.xml, and a player's progress in it (each player holds a clone). Its id is
/// the hash of its name. Its effects change values by its level.
/// </summary>
public class Skill
{
    public Skills Parent;

    public string Name;

    public int Id;

    public int Level;

    public int MaxLevel = 1;

    public bool IsPassive;

    public bool IsPerk;

    public bool IsLocked;

    /// <summary>A perk that applies whatever skill calls it.</summary>
    public bool AlwaysFire;

    public List<Skill.Requirement> SkillRequirements = new List<Skill.Requirement>();

    /// <summary>The recipes the skill unlocks, each at a level.</summary>
    public List<Skill.LockedItem> LockedItems = new List<Skill.LockedItem>();

    public Dictionary<Skill.Effects, Skill.Effect> effects = new Dictionary<Skill.Effects, Skill.Effect>();

    public Skill Clone()
    {
        return (Skill)this.MemberwiseClone();
    }

    public void ModifyValue(Skill.Effects _effect, ref float _value)
    {
        Skill.Effect effect;
        if (this.effects.TryGetValue(_effect, out effect))
        {
            effect.ModifyValue((float)this.Level / this.MaxLevel, ref _value);
        }
    }

    /// <summary>Unlocks the skill's recipes its level has reached, locks the others.</summary>
    public void RefreshRecipes()
    {
        foreach (Skill.LockedItem item in this.LockedItems)
        {
            CraftingManager.LockRecipe(item.Name, this.IsLocked || this.Level < item.UnlockLevel);
        }
    }

    public void Read(BinaryReader _br, uint _version)
    {
        this.Name = _br.ReadString();
        this.Id = this.Name.GetHashCode();
        this.Level = _br.ReadInt32();
        this.IsLocked = _br.ReadBoolean();
    }

    public void Write(BinaryWriter _bw)
    {
        _bw.Write(this.Name);
        _bw.Write(this.Level);
        _bw.Write(this.IsLocked);
    }

    public enum Effects
    {
        ArmorDefense,
        BlockDamage,
        CraftingQuality,
        HealthGain,
        LootTime,
        RepairQualityLoss,
        TreasureRadius
    }

    /// <summary>Adds to or multiplies a value by an amount that goes from start (level 0) to end (max level).</summary>
    public class Effect
    {
        public bool multiply;

        public float start;

        public float end;

        public void ModifyValue(float _levelFraction, ref float _value)
        {
            float amount = this.start + (this.end - this.start) * _levelFraction;
            _value = this.multiply ? _value * amount : _value + amount;
        }
    }

    /// <summary>Another skill, and the level of it, needed before this one can be bought.</summary>
    public struct Requirement
    {
        public string SkillRequired;

        public int Level;
    }

    public struct LockedItem
    {
        public string Name;

        public int UnlockLevel;
    }
}
