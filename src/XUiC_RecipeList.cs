using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The recipes of the workstations (craftingArea) the crafting window serves, favourites first,
/// each shown by one of the list's recipe entries; a search for an ingredient narrows them.
/// </summary>
public class XUiC_RecipeList : XUiController
{
	/// <summary>The crafting areas of the workstation open; null is the player's own crafting.</summary>
	public string[] craftingArea = new string[] { null };

	private List<Recipe> currentRecipes = new List<Recipe>();

	public List<Recipe> CurrentRecipes
	{
		get
		{
			return this.currentRecipes;
		}
	}

	/// <summary>The recipes that take the stack's item as an ingredient; every recipe for an empty stack.</summary>
	public void SetRecipeDataByIngredientStack(ItemStack _stack)
	{
		this.currentRecipes = CraftingManager.GetAllRecipes().Where(_r => _stack.IsEmpty() || _r.ingredients.Any(_i => _i.itemValue.type == _stack.itemValue.type)).ToList();
		this.RefreshCurrentRecipes();
	}

	/// <summary>A change (such as a craft) marks the list dirty: its entries are shown anew.</summary>
	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (this.IsDirty)
		{
			this.IsDirty = false;
			this.RefreshCurrentRecipes();
		}
	}

	/// <summary>Favourites first; each entry learns whether the player has its recipe's ingredients.</summary>
	public void RefreshCurrentRecipes()
	{
		this.currentRecipes = this.currentRecipes.OrderBy(_r => !CraftingManager.IsFavoriteRecipe(_r)).ToList();
		XUiController[] entries = this.GetChildrenByType<XUiC_RecipeEntry>();
		for (int i = 0; i < entries.Length; i++)
		{
			XUiC_RecipeEntry entry = (XUiC_RecipeEntry)entries[i];
			entry.RecipeList = this;
			entry.Recipe = i < this.currentRecipes.Count ? this.currentRecipes[i] : null;
			entry.HasIngredients = entry.Recipe != null && this.xui.PlayerInventory.HasItems(entry.Recipe.ingredients.ToArray(), 1);
		}
	}
}
