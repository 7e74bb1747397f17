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

    public bool IsCrafting;

    /// <summary>The category the skill is listed under.</summary>
    public string Group = string.Empty;

    /// <summary>The skill points each level costs.</summary>
    public int SkillPointCostPerLevel = 1;

    /// <summary>Experience gained toward the next level.</summary>
    public int Experience;

    public float ExpGainMultiplier = 1f;

    public string Icon = string.Empty;

    public bool IsLocked;

    /// <summary>A perk that applies whatever skill calls it.</summary>
    public bool AlwaysFire;

    public List<Skill.Requirement> SkillRequirements = new List<Skill.Requirement>();

    /// <summary>The recipes the skill unlocks, each at a level.</summary>
    public List<Skill.LockedItem> LockedItems = new List<Skill.LockedItem>();

    public Dictionary<Skill.Effects, Skill.Effect> effects = new Dictionary<Skill.Effects, Skill.Effect>();

    public string TitleKey
    {
        get { return this.Name; }
    }

    public string LocalizedName
    {
        get { return Localization.Get(this.TitleKey); }
    }

    public string DescriptionKey
    {
        get { return this.Name + "Desc"; }
    }

    /// <summary>The experience that makes the next level.</summary>
    public int ExpToNextLevel
    {
        get { return (int)(Skills.BaseExpToLevel * System.Math.Pow(Skills.ExpMultiplier, this.Level)); }
    }

    /// <summary>How far toward the next level, 0 to 1.</summary>
    public float PercentThisLevel
    {
        get { return (float)this.Experience / this.ExpToNextLevel; }
    }

    /// <summary>Adds experience; each full level's worth raises the level, up to the maximum.</summary>
    public void AddExperience(int _exp)
    {
        this.AddExperience(_exp, true, -1, true);
    }

    /// <summary>Adds experience (times the skill's multiplier when asked) that the entity earned; the UI is told when asked.</summary>
    public void AddExperience(int _exp, bool _bApplyMultiplier, int _entityId, bool _bNotify)
    {
        this.Experience += _bApplyMultiplier ? (int)(_exp * this.ExpGainMultiplier) : _exp;
        while (this.Level < this.MaxLevel && this.Experience >= this.ExpToNextLevel)
        {
            this.Experience -= this.ExpToNextLevel;
            this.Level++;
        }
        if (_bNotify)
        {
            XUiEventManager.Instance.SkillExperienceAdded(this, _exp);
        }
    }

    /// <summary>The points that buy the levels from the current one up to _level.</summary>
    public int GetSkillPointCost(int _level)
    {
        return this.SkillPointCostPerLevel * System.Math.Max(0, _level - this.Level);
    }

    /// <summary>The points that buy the next level.</summary>
    public int GetSkillPointCost()
    {
        return this.GetSkillPointCost(this.Level + 1);
    }

    /// <summary>The first requirement of the levels up to _level that the player does not meet; found tells whether there is one.</summary>
    public Skill.Requirement GetNextMissingRequirement(int _level, out bool _found)
    {
        foreach (Skill.Requirement requirement in this.SkillRequirements)
        {
            if (requirement.Level <= _level && !this.IsMet(requirement))
            {
                _found = true;
                return requirement;
            }
        }
        _found = false;
        return default(Skill.Requirement);
    }

    public Skill.Requirement GetNextMissingRequirement(out bool _found)
    {
        return this.GetNextMissingRequirement(this.Level + 1, out _found);
    }

    /// <summary>The requirements of the next level are met.</summary>
    public bool RequirementsMet()
    {
        bool found;
        this.GetNextMissingRequirement(out found);
        return !found;
    }

    /// <summary>The next level can be bought.</summary>
    public bool CanPurchase()
    {
        return this.CanPurchase(this.Level + 1);
    }

    /// <summary>The levels up to _level exist and their requirements are met.</summary>
    public bool CanPurchase(int _level)
    {
        bool found;
        this.GetNextMissingRequirement(_level, out found);
        return _level <= this.MaxLevel && !found;
    }

    /// <summary>A requirement naming no skill asks for the player's level.</summary>
    private bool IsMet(Skill.Requirement _requirement)
    {
        if (string.IsNullOrEmpty(_requirement.SkillRequired))
        {
            return this.Parent.playerEntity.Level >= _requirement.SkillLevelRequired;
        }
        Skill required = this.Parent.GetSkillByName(_requirement.SkillRequired);
        return required != null && required.Level >= _requirement.SkillLevelRequired;
    }

    public Skill Clone()
    {
        return (Skill)this.MemberwiseClone();
    }

    public void ModifyValue(Skill.Effects _effect, ref float _value)
    {
        Skill.Effect effect;
        if (this.effects.TryGetValue(_effect, out effect))
        {
            effect.ModifyValue(this.Level, ref _value);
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
        public string Name;

        public Skill Parent;

        public bool multiply;

        public float start;

        public float end;

        /// <summary>Changes the value as the skill does at _level; returns how (Multiplication or Addition).</summary>
        public Skill.IModifier ModifyValue(float _level, ref float _value)
        {
            float amount = this.start + (this.end - this.start) * _level / this.Parent.MaxLevel;
            _value = this.multiply ? _value * amount : _value + amount;
            return this.multiply ? (Skill.IModifier)new Skill.Multiplication() : new Skill.Addition();
        }
    }

    /// <summary>How an effect changes a value.</summary>
    public interface IModifier
    {
    }

    public class Multiplication : Skill.IModifier
    {
    }

    public class Division : Skill.IModifier
    {
    }

    public class Addition : Skill.IModifier
    {
    }

    public class Subtraction : Skill.IModifier
    {
    }

    public class SetValue : Skill.IModifier
    {
    }

    /// <summary>
    /// Needed to buy level Level of the skill: SkillLevelRequired of the skill SkillRequired, or of
    /// the player's level when it names none.
    /// </summary>
    public struct Requirement
    {
        public string SkillRequired;

        public int Level;

        public int SkillLevelRequired;
    }

    public struct LockedItem
    {
        public enum LockedItemType
        {
            Recipe,
            Perk
        }

        public string Name;

        public int UnlockLevel;

        public Skill.LockedItem.LockedItemType ItemType;
    }
}
