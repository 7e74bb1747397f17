using System.Collections.Generic;

/// <summary>
/// A buff read from buffs.xml: its id, name, modifiers and counter conditions.
/// </summary>
public class MultiBuffClass
{
    public class Modifier
    {
        public int ModifierStackMax;

        public EnumMultiBuffModifier TargetStat;

        public string TargetBuff;

        public int ModifierUID;

        public float ModifierFDuration;

        public int ModifierIDuration;

        public EnumMultiBuffModifierType TypeOfModifier;

        public float ModifierValueStart;

        public float ModifierValueEnd;

        public float ModifierFrequency;

        public List<string> CategoryFlags;
    }

    /// <summary>Every loaded buff by id, ids compared case-insensitively.</summary>
    public static Dictionary<string, MultiBuffClass> s_classes = new Dictionary<string, MultiBuffClass>(System.StringComparer.OrdinalIgnoreCase);

    public string Id;

    public string Name;

    public List<Modifier> Modifiers = new List<Modifier>();

    public Dictionary<string, MultiBuffClassCondition> Conditions = new Dictionary<string, MultiBuffClassCondition>();

    public string Description = string.Empty;

    /// <summary>The names of the items that cure the buff, and of those that cause it.</summary>
    public List<string> Cures = new List<string>();

    public List<string> Causes = new List<string>();

    public MultiBuffDescriptor Descriptor = new MultiBuffDescriptor();

    public MultiBuffClass(string _id, string _name)
    {
        this.Id = _id;
        this.Name = _name;
    }

    /// <summary>The buff with this id, or null.</summary>
    public static MultiBuffClass FindClass(string _id)
    {
        MultiBuffClass buffClass;
        return s_classes.TryGetValue(_id, out buffClass) ? buffClass : null;
    }
}
