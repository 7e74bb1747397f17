/// <summary>
/// A block that decorates a biome: the chance per ground column, the chance of each cluster
/// neighbour and the highest random rotation it is placed with.
/// </summary>
public class BiomeBlockDecoration
{
    public BlockValue m_BlockValue;
    public double m_Prob;
    public double m_dClusterProb;
    public int randomRotateMax;

    /// <summary>A rotation from 0 to _max picked by _rand (0 to 1).</summary>
    public static byte GetRandomRotation(double _rand, int _max)
    {
        return (byte)System.Math.Min(_max, (int)(_rand * (_max + 1)));
    }
}
