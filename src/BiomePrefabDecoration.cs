/// <summary>
/// A prefab that decorates a biome, tried with chance m_Prob where a column picks it.
/// </summary>
public class BiomePrefabDecoration
{
    public string m_sPrefabName;
    public double m_Prob;
}
