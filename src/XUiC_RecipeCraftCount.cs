/// <summary>How many times to craft the selected recipe.</summary>
public class XUiC_RecipeCraftCount : XUiC_Counter
{
	/// <summary>The most the player's items make of the recipe selected in the window group's recipe list (at least one).</summary>
	public void CalculateMaxCount()
	{
		XUiC_RecipeEntry selected = System.Array.Find(this.windowGroup.Controller.GetChildrenByType<XUiC_RecipeEntry>(), _e => _e.Selected && _e.Recipe != null);
		int max = int.MaxValue;
		if (selected != null)
		{
			foreach (ItemStack ingredient in selected.Recipe.ingredients)
			{
				max = UnityEngine.Mathf.Min(max, this.xui.PlayerInventory.GetItemCount(ingredient.itemValue) / ingredient.count);
			}
		}
		this.MaxCount = UnityEngine.Mathf.Max(1, max);
	}
}
