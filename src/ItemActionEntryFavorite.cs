/*
 * Toggles a recipe's favorite mark and refreshes the recipe list.
 */
using UnityEngine;

public class ItemActionEntryFavorite : BaseItemActionEntry
{
	private Recipe recipe;

	public ItemActionEntryFavorite(XUiController _controller, Recipe _recipe)
		: base(_controller, "lbl_markAsFavorite", "ui_game_symbol_favourite", GamepadShortCut.DPadRight)
	{
		recipe = _recipe;
	}

	/// <summary>
	/// Uses the entry's own recipe when it has one, else the recipe given to the constructor; with
	/// neither, nothing is toggled. The recipe list in the entry's window group is refreshed
	/// afterwards.
	/// </summary>
	public override void OnActivated()
	{
		XUiC_RecipeEntry xUiC_RecipeEntry = (XUiC_RecipeEntry)base.ItemController;
		if (xUiC_RecipeEntry == null || xUiC_RecipeEntry.Recipe == null)
		{
			if (recipe != null)
			{
				CraftingManager.ToggleFavoriteRecipe(recipe);
			}
		}
		else
		{
			CraftingManager.ToggleFavoriteRecipe(xUiC_RecipeEntry.Recipe);
		}
		if (xUiC_RecipeEntry.WindowGroup.Controller.GetChildByType<XUiC_RecipeList>() is XUiC_RecipeList xUiC_RecipeList)
		{
			xUiC_RecipeList.RefreshCurrentRecipes();
		}
	}
}
