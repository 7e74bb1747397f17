/// <summary>
/// An entity class in an entity group: its weight, or (reqMin, reqMax) how many must spawn.
/// </summary>
public struct SEntityClassAndProb
{
    public int entityClassId;

    public float prob;

    public int reqMin;

    public int reqMax;
}
