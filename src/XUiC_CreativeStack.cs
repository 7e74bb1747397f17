/// <summary>A stack of the creative menu's list: any item, to take as many as wanted.</summary>
public class XUiC_CreativeStack : XUiController
{
	public ItemStack ItemStack = ItemStack.Empty.Clone();
}
