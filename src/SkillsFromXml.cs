using System;
using System.Xml;

/// <summary>
/// Reads skills.xml into Skills.AllSkills, the templates every player's Skills clones.
/// </summary>
public class SkillsFromXml
{
    /// <summary>
    /// One Skill per &lt;skill name type="action|crafting|passive|perk" max_level cost locked always_fire&gt;,
    /// with &lt;effect name operation="add|multiply" start end&gt;, &lt;requirement skill level skill_level&gt; and
    /// &lt;unlock recipe level&gt; children.
    /// </summary>
    public static bool LoadSkills(XmlFile _xmlFile)
    {
        try
        {
            Skills.AllSkills.Clear();
            foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("skill"))
            {
                Skill skill = new Skill();
                skill.Name = element.GetAttribute("name");
                skill.Id = skill.Name.GetHashCode();
                skill.IsPassive = element.GetAttribute("type") == "passive";
                skill.IsPerk = element.GetAttribute("type") == "perk";
                skill.MaxLevel = element.HasAttribute("max_level") ? int.Parse(element.GetAttribute("max_level")) : 1;
                skill.IsLocked = element.HasAttribute("locked") && bool.Parse(element.GetAttribute("locked"));
                skill.IsCrafting = element.GetAttribute("type") == "crafting";
                skill.SkillPointCost = element.HasAttribute("cost") ? int.Parse(element.GetAttribute("cost")) : 1;
                skill.AlwaysFire = element.HasAttribute("always_fire") && bool.Parse(element.GetAttribute("always_fire"));
                foreach (XmlElement effectElement in element.GetElementsByTagName("effect"))
                {
                    Skill.Effect effect = new Skill.Effect();
                    effect.Name = effectElement.GetAttribute("name");
                    effect.Parent = skill;
                    effect.multiply = effectElement.GetAttribute("operation") == "multiply";
                    effect.start = Utils.ParseFloat(effectElement.GetAttribute("start"));
                    effect.end = Utils.ParseFloat(effectElement.GetAttribute("end"));
                    skill.effects[(Skill.Effects)Enum.Parse(typeof(Skill.Effects), effectElement.GetAttribute("name"))] = effect;
                }
                foreach (XmlElement requirement in element.GetElementsByTagName("requirement"))
                {
                    skill.SkillRequirements.Add(new Skill.Requirement { SkillRequired = requirement.GetAttribute("skill"), Level = int.Parse(requirement.GetAttribute("level")), SkillLevelRequired = int.Parse(requirement.GetAttribute("skill_level")) });
                }
                foreach (XmlElement unlock in element.GetElementsByTagName("unlock"))
                {
                    skill.LockedItems.Add(new Skill.LockedItem { Name = unlock.GetAttribute("recipe"), UnlockLevel = int.Parse(unlock.GetAttribute("level")) });
                }
                Skills.AllSkills[skill.Id] = skill;
            }
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("Loading XML: " + _xmlFile.Filename + " -> " + ex.Message + ".");
            return false;
        }
    }
}
