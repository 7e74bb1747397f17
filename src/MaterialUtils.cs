/// <summary>The names of the shader texture properties the game copies between materials.</summary>
public static class MaterialUtils
{
    public const string SOT_DiffuseTexture = "_MainTex";

    public const string SOT_NormalTexture = "_BumpMap";

    public const string SOT_MetallicTexture = "_MetallicGlossMap";
}
