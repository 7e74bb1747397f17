/// <summary>
/// A block a POI map element places on top of its block (offset rows higher), with the chance it
/// is picked.
/// </summary>
public class PoiMapBlock
{
    public BlockValue blockValue;
    public int offset;
    public double m_Prob;
}
