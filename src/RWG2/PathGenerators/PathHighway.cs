namespace RWG2.PathGenerators
{
    /// <summary>
    /// A highway between biomes' towns: a path whose outer edge gets broken stone. The generator of
    /// this build lays no highways.
    /// </summary>
    public class PathHighway : PathAbstract
    {
    }
}
