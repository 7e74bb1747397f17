/// <summary>
/// The item of a block: same id and name as its block, made by ItemClassesFromXml.CreateItemsFromBlocks.
/// </summary>
public class ItemClassBlock : ItemClass
{
    public override bool IsBlock()
    {
        return true;
    }
}
