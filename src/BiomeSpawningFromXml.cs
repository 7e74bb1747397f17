using System;
using System.Xml;

/// <summary>
/// Reads spawning.xml into BiomeSpawningClass.list: per biome, the entity groups that spawn there.
/// </summary>
public class BiomeSpawningFromXml
{
    /// <summary>
    /// One list per &lt;biome name&gt;, with an entry per &lt;spawn entitygroup maxcount respawndelay
    /// (world time) spawndeadchance time (an EDaytime, Any when left out)&gt;. Each group must exist.
    /// </summary>
    public static bool LoadSpawnEntityGroups(XmlFile _xmlFile)
    {
        try
        {
            BiomeSpawningClass.list.Clear();
            foreach (XmlElement biome in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("biome"))
            {
                BiomeSpawnEntityGroupList groups = new BiomeSpawnEntityGroupList();
                foreach (XmlElement spawn in biome.GetElementsByTagName("spawn"))
                {
                    string groupName = spawn.GetAttribute("entitygroup");
                    if (EntityGroups.list[groupName] == null)
                    {
                        throw new Exception("Biome " + biome.GetAttribute("name") + ": unknown entity group " + groupName);
                    }
                    EDaytime daytime = spawn.HasAttribute("time") ? (EDaytime)Enum.Parse(typeof(EDaytime), spawn.GetAttribute("time")) : EDaytime.Any;
                    float deadChance = spawn.HasAttribute("spawndeadchance") ? Utils.ParseFloat(spawn.GetAttribute("spawndeadchance")) : 0f;
                    BiomeSpawnEntityGroupData data = new BiomeSpawnEntityGroupData(int.Parse(spawn.GetAttribute("maxcount")), int.Parse(spawn.GetAttribute("respawndelay")), deadChance, daytime);
                    data.entityGroupRefName = groupName;
                    groups.list.Add(data);
                }
                BiomeSpawningClass.list[biome.GetAttribute("name")] = groups;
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
