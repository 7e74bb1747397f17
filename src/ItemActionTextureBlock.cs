/// <summary>The paint tool: it "fires" paint, its magazine item, onto block faces.</summary>
public class ItemActionTextureBlock : ItemActionRanged
{
}
