/// <summary>A slot of an assembled item's part list: the part fitted there.</summary>
public class XUiC_BasePartStack : XUiController
{
	public ItemStack ItemStack = ItemStack.Empty.Clone();
}
