/// <summary>A slot of the character window's equipment grid: the item worn there.</summary>
public class XUiC_EquipmentStack : XUiController
{
	public ItemStack ItemStack = ItemStack.Empty.Clone();
}
