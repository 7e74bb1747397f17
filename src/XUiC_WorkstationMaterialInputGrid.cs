/// <summary>A forge's input: what it holds counts by the weight of each forge material.</summary>
public class XUiC_WorkstationMaterialInputGrid : XUiC_WorkstationInputGrid
{
	/// <summary>The count of the items made of the forge material.</summary>
	public int GetWeight(string _material)
	{
		int weight = 0;
		foreach (ItemStack stack in this.Slots)
		{
			if (!stack.IsEmpty() && stack.itemValue.ItemClass.MadeOfMaterial != null && stack.itemValue.ItemClass.MadeOfMaterial.ForgeCategory == _material)
			{
				weight += stack.count;
			}
		}
		return weight;
	}
}
