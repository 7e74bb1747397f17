/// <summary>
/// The meshes a chunk is drawn with, by index (MESH_*), and the texture atlas of each.
/// </summary>
public class MeshDescription
{
    public const int MESH_OPAQUE = 0;

    /// <summary>Grass and other billboard plants.</summary>
    public const int MESH_GRASS = 1;

    public static MeshDescription[] meshes = new MeshDescription[] { new MeshDescription(), new MeshDescription() };

    public TextureAtlas textureAtlas = new TextureAtlas();
}
