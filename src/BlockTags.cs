/// <summary>Tags a block may carry in its "Tags" property.</summary>
public enum BlockTags
{
    Door,
    Window
}
