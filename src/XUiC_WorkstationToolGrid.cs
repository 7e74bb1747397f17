/// <summary>The tool slots of a workstation: a recipe that needs a tool is made only with it there.</summary>
public class XUiC_WorkstationToolGrid : XUiController
{
	public ItemStack[] Slots = ItemStack.CreateArray(3);

	public bool HasRequirement(Recipe _recipe)
	{
		return XUiM_PlayerInventory.CountIn(this.Slots, new ItemValue(_recipe.craftingToolType)) > 0;
	}
}
