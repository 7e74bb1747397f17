using System.Collections.Generic;
using UMA;

/// <summary>A player character to start from: its sex, its body shape (DNA) and its face's expressions.</summary>
public class Archetype
{
    public bool IsMale;

    public UMADnaBase Dna = new UMADnaBase();

    public Archetype.ExpressionInfo ExpressionData = new Archetype.ExpressionInfo();

    public class ExpressionInfo
    {
        public bool BlinkingEnabled = true;

        public float BlinkMinDelay = 3f;

        public float BlinkMaxDelay = 15f;

        public bool SaccadesEnabled = true;

        public Dictionary<string, float> ExpressionValues = new Dictionary<string, float>();
    }
}
