using System;
using System.Collections.Generic;
using System.Xml;

/// This class is used to create the gameplay data for all Entity Groups
/// defined in XML files.
public class EntityGroupsFromXml
{
    /// <summary>
    /// A public parameterless constructor; the class holds no state.
    /// </summary>
    public EntityGroupsFromXml() { }

    /// <summary>
    /// One group per &lt;entitygroup name&gt; in EntityGroups.list, with an entry per &lt;entity name
    /// prob reqmin reqmax&gt; child (prob 1 when left out). The probs of the entries without a
    /// required count are normalized to add up to 1.
    /// </summary>
    public static bool LoadEntityGroups(XmlFile _xmlFile)
    {
        try
        {
            EntityGroups.Cleanup();
            foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("entitygroup"))
            {
                string groupName = element.GetAttribute("name");
                List<SEntityClassAndProb> group = new List<SEntityClassAndProb>();
                float totalProb = 0f;
                foreach (XmlElement entity in element.GetElementsByTagName("entity"))
                {
                    SEntityClassAndProb entry = new SEntityClassAndProb();
                    entry.entityClassId = EntityClass.FromString(entity.GetAttribute("name"));
                    if (EntityClass.list[entry.entityClassId] == null)
                    {
                        throw new Exception("Entity group " + groupName + ": unknown entity class " + entity.GetAttribute("name"));
                    }
                    entry.prob = entity.HasAttribute("prob") ? Utils.ParseFloat(entity.GetAttribute("prob")) : 1f;
                    entry.reqMin = entity.HasAttribute("reqmin") ? int.Parse(entity.GetAttribute("reqmin")) : 0;
                    entry.reqMax = entity.HasAttribute("reqmax") ? int.Parse(entity.GetAttribute("reqmax")) : 0;
                    if (entry.reqMax < 1)
                    {
                        totalProb += entry.prob;
                    }
                    group.Add(entry);
                }
                EntityGroups.list[groupName] = group;
                if (totalProb > 0f)
                {
                    EntityGroups.Normalize(groupName, totalProb);
                }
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
