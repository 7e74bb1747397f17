using System;
using System.Collections.Generic;

/// <summary>
/// Reads the game's config files from Data/Config at start, in the order their dependencies need,
/// showing each in GameManager.CurrentLoadAction. A file that fails is logged with its name and
/// the rest still load.
/// </summary>
public static class StaticDataLoader
{
    /// <summary>Each config file, by name without .xml, with the loader that reads it, in load order.</summary>
    private static readonly List<KeyValuePair<string, Func<XmlFile, bool>>> loaders = new List<KeyValuePair<string, Func<XmlFile, bool>>>
    {
        Entry("materials", MaterialsFromXml.CreateMaterials),
        Entry("blocks", _xml => BlocksFromXml.CreateBlocks(_xml, true)),
        Entry("items", ItemClassesFromXml.CreateItems),
        Entry("recipes", RecipesFromXml.LoadRecipies),
        Entry("loot", LootFromXml.LoadLootContainers),
        Entry("physicsbodies", PhysicsBodiesFromXml.Load),
        Entry("entityclasses", EntityClassesFromXml.LoadEntityClasses),
        Entry("entitygroups", EntityGroupsFromXml.LoadEntityGroups),
        Entry("spawning", BiomeSpawningFromXml.LoadSpawnEntityGroups),
        Entry("gamestages", GameStagesFromXml.Load),
        Entry("skills", SkillsFromXml.LoadSkills),
        Entry("archetypes", Archetypes.Load),
        Entry("buffs", BuffsFromXml.CreateBuffs),
        Entry("sounds", SoundsFromXml.CreateSounds),
        Entry("vehicles", VehiclesFromXml.CreateVehicles),
        Entry("weathersurvival", _xml => WeatherSurvivalParametersFromXml.ProcessMainDefinitions(_xml.XmlDoc)),
        Entry("quests", QuestsFromXml.CreateQuests),
        Entry("traders", TradersFromXml.LoadTraderInfo),
        Entry("utilityai", _xml =>
        {
            UAIFromXml.Cleanup();
            UAIFromXml.Load(_xml);
            return true;
        }),
    };

    private static KeyValuePair<string, Func<XmlFile, bool>> Entry(string _name, Func<XmlFile, bool> _loader)
    {
        return new KeyValuePair<string, Func<XmlFile, bool>>(_name, _loader);
    }

    /// <summary>Loads every config file from the folder; false when any of them failed.</summary>
    public static bool LoadAll(string _configDir)
    {
        bool allLoaded = true;
        foreach (KeyValuePair<string, Func<XmlFile, bool>> loader in loaders)
        {
            StaticDataLoader.setLoadAction(loader.Key);
            Log.Out("Loading " + loader.Key + ".xml");
            bool loaded;
            try
            {
                loaded = loader.Value(new XmlFile(_configDir, loader.Key));
            }
            catch (Exception e)
            {
                Log.Error("Loading " + loader.Key + ".xml failed: " + e.Message);
                loaded = false;
            }
            if (!loaded)
            {
                Log.Error("Config file " + loader.Key + ".xml could not be loaded");
                allLoaded = false;
            }
        }
        StaticDataLoader.setLoadAction(string.Empty);
        return allLoaded;
    }

    /// <summary>Shows what loads in the game manager, when there is one (tools and tests load without).</summary>
    private static void setLoadAction(string _action)
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.CurrentLoadAction = _action;
        }
    }
}
