using System;
using System.Xml;
using UnityEngine;

public class ItemClassesFromXml
{
    public ItemClassesFromXml() { }

    /// <summary>
    /// Creates an ItemClass for each &lt;item id name&gt; element, under id Block.ItemsStartHere + id,
    /// then the items of the blocks.
    /// </summary>
    public static bool CreateItems(XmlFile _xmlFile)
    {
        try
        {
            foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("item"))
            {
                ItemClass itemClass = new ItemClass();
                itemClass.SetId(Block.ItemsStartHere + int.Parse(element.GetAttribute("id")));
                itemClass.SetName(element.GetAttribute("name"));
                itemClass.Properties.Parse(element);
                ItemClass.list[itemClass.Id] = itemClass;
                itemClass.Init();
            }
            CreateItemsFromBlocks();
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("Loading XML: " + _xmlFile.Filename + " -> " + ex.Message + ".");
            return false;
        }
    }

    // For all blocks that have no items, create items with the same name as the block names.
    public static void CreateItemsFromBlocks()
    {
        // Index 0 is skipped, the range ends before ItemsStartHere, and null slots are skipped.
        // Each item takes its block's ID as its index, replacing any entry already there, and is
        // initialised only after being placed in the list.
        for (int i = 1; i < Block.ItemsStartHere; i++)
        {
            if (Block.list[i] == null)
                continue;

            ItemClassBlock itemClass = new ItemClassBlock();

            itemClass.SetId(Block.list[i].blockID);
            itemClass.SetName(Block.list[i].GetBlockName());
            itemClass.Stacknumber = new DataItem<int>(Block.list[i].Stacknumber);
            ItemClass.list[itemClass.Id] = itemClass;

            itemClass.Init();
        }
    }
}
