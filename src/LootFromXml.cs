/*
 * Loads loot container definitions and loot placeholder mappings from one XML file. Containers are
 * written into LootContainer.lootList by id without clearing it first, so ids absent from the file
 * keep their earlier entries. The placeholder map is replaced with a fresh one on each load. Any
 * exception is logged with the file name and gives false.
 */
using System;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads loot.xml into LootContainer.lootList.
/// </summary>
public class LootFromXml
{
    public LootFromXml() { }

    /// <summary>
    /// One LootContainer per &lt;lootcontainer id size="cols,rows" sound_open sound_close open_time&gt;;
    /// and the placeholder blocks, &lt;lootplaceholder name&gt; with a &lt;block name&gt; child for each
    /// block that may stand for it.
    /// </summary>
    public static bool LoadLootContainers(XmlFile _xmlFile)
    {
        try
        {
            foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("lootcontainer"))
            {
                LootContainer container = new LootContainer();
                container.Id = int.Parse(element.GetAttribute("id"));
                string[] size = element.GetAttribute("size").Split(',');
                // size needs at least two comma-separated integers: "5,3" gives a 5 by 3 size.
                // Extra pieces are ignored, and a single piece throws.
                container.size = new Vector2i(int.Parse(size[0]), int.Parse(size[1]));
                container.soundOpen = element.HasAttribute("sound_open") ? element.GetAttribute("sound_open") : null;
                container.soundClose = element.HasAttribute("sound_close") ? element.GetAttribute("sound_close") : null;
                container.openTime = element.HasAttribute("open_time") ? Utils.ParseFloat(element.GetAttribute("open_time")) : 0f;
                LootContainer.lootList[container.Id] = container;
            }
            LootContainer.lootPlaceholderMap = new LootPlaceholderMap();
            foreach (XmlElement placeholder in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("lootplaceholder"))
            {
                foreach (XmlElement block in placeholder.GetElementsByTagName("block"))
                {
                    // Each block child adds one pair: the placeholder block's value and one
                    // candidate block's value.
                    LootContainer.lootPlaceholderMap.Add(Block.GetBlockValue(placeholder.GetAttribute("name")), Block.GetBlockValue(block.GetAttribute("name")));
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
