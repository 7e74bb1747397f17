/*
 * Loads game stage spawn data from one XML file into static tables on GameStageDefinition and
 * GameStageGroup. Load clears those tables, then reads every spawner with its gamestage and spawn
 * descendants, each spawn through parseSpawn. Next come the groups, which look up spawners by name
 * and so must follow them, then the adjust values and the default group name. Any exception is
 * logged with the file name and makes Load return false, leaving the tables filled only as far as
 * parsing got. StageEntry is a private holder of a name, three floats and a list of positioned
 * string replacements.
 */
using System.Collections.Generic;
using System.Xml;

/// This class is used to fill the data for GameStages defined in XML files.
public class GameStagesFromXml
{
    public GameStagesFromXml() { }

    /// <summary>
    /// Reads the spawners (&lt;spawner name&gt; with &lt;gamestage stage&gt; children holding
    /// &lt;spawn&gt;s) into GameStageDefinition.definitions, the sleeper groups (&lt;group name
    /// emptyChance decoyChance decoy1hpChance&gt; with &lt;bundle spawner count="min,max"&gt;) into
    /// GameStageGroup.groups, the &lt;adjust name value&gt;s, and the root's default_group.
    /// </summary>
    public static bool Load(XmlFile _xmlFile)
    {
        try
        {
            // Clearing all three tables first makes a reload replace earlier data instead of
            // merging with it.
            GameStageDefinition.definitions.Clear();
            GameStageGroup.groups.Clear();
            GameStageGroup.adjust.Clear();
            XmlElement root = _xmlFile.XmlDoc.DocumentElement;
            foreach (XmlElement spawner in root.GetElementsByTagName("spawner"))
            {
                GameStageDefinition definition = new GameStageDefinition(spawner.GetAttribute("name"));
                // GetElementsByTagName searches all descendants, so gamestage and spawn elements
                // are found at any depth below their parent.
                foreach (XmlElement gameStage in spawner.GetElementsByTagName("gamestage"))
                {
                    GameStageDefinition.Stage stage = new GameStageDefinition.Stage(int.Parse(gameStage.GetAttribute("stage")));
                    foreach (XmlElement spawn in gameStage.GetElementsByTagName("spawn"))
                    {
                        parseSpawn(stage, spawn);
                    }
                    definition.AddStage(stage);
                }
                // Keyed by the definition's name, so a later spawner with the same name replaces
                // the earlier one, and groups read afterwards bind to the later one.
                GameStageDefinition.definitions[definition.name] = definition;
            }
            foreach (XmlElement element in root.GetElementsByTagName("group"))
            {
                GameStageGroup group = new GameStageGroup();
                group.emptyChance = element.HasAttribute("emptyChance") ? Utils.ParseFloat(element.GetAttribute("emptyChance")) : 0f;
                group.decoyChance = element.HasAttribute("decoyChance") ? Utils.ParseFloat(element.GetAttribute("decoyChance")) : 0f;
                group.decoy1hpChance = element.HasAttribute("decoy1hpChance") ? Utils.ParseFloat(element.GetAttribute("decoy1hpChance")) : 0f;
                foreach (XmlElement bundleElement in element.GetElementsByTagName("bundle"))
                {
                    GameStageGroup.SpawnBundle bundle = new GameStageGroup.SpawnBundle();
                    // Bundles resolve spawners through the definitions table filled above, which
                    // is why spawners are read first; an unknown name throws and ends the load.
                    if (!GameStageDefinition.definitions.TryGetValue(bundleElement.GetAttribute("spawner"), out bundle.stage))
                    {
                        throw new System.Exception("Group " + element.GetAttribute("name") + ": unknown spawner " + bundleElement.GetAttribute("spawner"));
                    }
                    // count takes the first and last comma pieces: "2,5" gives (2,5), and a single
                    // "3" gives (3,3). A missing count gives an empty piece that int.Parse
                    // rejects.
                    string[] count = bundleElement.GetAttribute("count").Split(',');
                    bundle.count = new Vector2i(int.Parse(count[0]), int.Parse(count[count.Length - 1]));
                    group.bundles.Add(bundle);
                }
                // Groups are keyed by name, and a repeated name overwrites the earlier group.
                GameStageGroup.groups[element.GetAttribute("name")] = group;
            }
            foreach (XmlElement element in root.GetElementsByTagName("adjust"))
            {
                GameStageGroup.adjust[element.GetAttribute("name")] = int.Parse(element.GetAttribute("value"));
            }
            // GetAttribute yields an empty string when the root has no default_group.
            GameStageGroup.defaultGroupName = root.GetAttribute("default_group");
            return true;
        }
        catch (System.Exception ex)
        {
            Log.Error("Loading XML: " + _xmlFile.Filename + " -> " + ex.Message + ".");
            return false;
        }
    }

    /// <summary>
    /// Parses a single stage definition from a GameStageDefinition xml file.
    /// </summary>
    /// <param name="_stage">The stage to apply thedefinitions to.</param>
    /// <param name="_element">The XmlElement containing the spawn informtion.</param>
    private static void parseSpawn(GameStageDefinition.Stage _stage, XmlElement _element)
    {
        // GetAttribute gives an empty string for a missing attribute, so a spawn without
        // entity_group is rejected here.
        string entityGroup = _element.GetAttribute("entity_group");
        if (string.IsNullOrEmpty(entityGroup))
        {
            throw new System.Exception("Spawn configurations must specify an entity group!");
        }
        // count is required; without it int.Parse receives an empty string and throws.
        int count = int.Parse(_element.GetAttribute("count"));
        // Defaults used when the attributes are absent are max_alive 8, chance 0 and time 0.
        int maxAlive = 8;
        if (_element.HasAttribute("max_alive"))
        {
            maxAlive = int.Parse(_element.GetAttribute("max_alive"));
        }

        float chance = 0f;
        if (_element.HasAttribute("chance"))
        {
            chance = Utils.ParseFloat(_element.GetAttribute("chance"));
        }

        ulong time = 0uL;
        if (_element.HasAttribute("time"))
        {
            // time is parsed as an unsigned 64-bit value, so a negative number throws.
            time = ulong.Parse(_element.GetAttribute("time"));
        }

        _stage.AddSpawn(new GameStageDefinition.Spawn(entityGroup, count, maxAlive, chance, time));
    }

    private struct StageEntry
    {
        public readonly string Name;
        public readonly float First;
        public readonly float Second;
        public readonly float Third;
            
        public System.Collections.Generic.List<GameStagesFromXml.StageEntry.Replacement> Replacements;

        public StageEntry(string _name, float _first, float _second, float _third)
        {
            this.Name = _name;
            this.First = _first;
            this.Second = _second;
            this.Third = _third;
            // The constructor always creates the Replacements list, but a default-constructed
            // StageEntry leaves it null.
            this.Replacements = new System.Collections.Generic.List<GameStagesFromXml.StageEntry.Replacement>();
        }

        public struct Replacement
        {
            public readonly Vector2i Position;
            public readonly string Value;
            public Replacement(Vector2i _position, string _value)
            {
                this.Position = _position;
                this.Value = _value;
            }
        }
    }

}
