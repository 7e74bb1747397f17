using System.Collections.Generic;
using System.Xml;

/// This class is used to fill the data for GameStages defined in XML files.
public class GameStagesFromXml
{
    public GameStagesFromXml() { }

    /// <summary>
    /// Parses a single stage definition from a GameStageDefinition xml file.
    /// </summary>
    /// <param name="_stage">The stage to apply thedefinitions to.</param>
    /// <param name="_element">The XmlElement containing the spawn informtion.</param>
    private static void parseSpawn(GameStageDefinition.Stage _stage, XmlElement _element)
    {
        string attribute = _element.GetAttribute("entity_group");
        if (string.IsNullOrEmpty(attribute))
        {
            throw new System.Exception("Spawn configurations must specify an entity group!");
        }
        int count = int.Parse(_element.GetAttribute("count"));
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
            time = ulong.Parse(_element.GetAttribute("time"));
        }

        GameStageDefinition.Spawn spawn = new GameStageDefinition.Spawn(attribute, count, maxAlive, chance, time);
        _stage.AddSpawn(spawn);
    }

    /// <summary>
    /// Replacements is created only by the constructor, so a default StageEntry has it null.
    /// </summary>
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
