/// <summary>The textures drawn into one mesh of the chunks, packed into one image: each texture's rect by its index.</summary>
public class TextureAtlas
{
    public UVRectTiling[] uvMapping = new UVRectTiling[0];
}
