/// <summary>The item the player is assembling from parts, by the stack controller that holds it.</summary>
public class XUiM_AssembleItem : XUiModel
{
	public XUiC_ItemStack CurrentItemStackController;
}
