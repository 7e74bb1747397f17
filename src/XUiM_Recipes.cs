/// <summary>The UI's questions about recipes: locked, favourite, how long to craft.</summary>
public class XUiM_Recipes : XUiModel
{
	public static bool GetRecipeIsUnlocked(XUi _xui, string _recipeName)
	{
		return !CraftingManager.IsRecipeLocked(_recipeName);
	}

	public static bool GetRecipeIsUnlocked(XUi _xui, Recipe _recipe)
	{
		return XUiM_Recipes.GetRecipeIsUnlocked(_xui, _recipe.GetName());
	}

	/// <summary>A locked recipe that something (a skill, an item, a quest) can unlock.</summary>
	public static bool GetRecipeIsUnlockable(XUi _xui, Recipe _recipe)
	{
		return CraftingManager.IsRecipeLocked(_recipe.GetName());
	}

	public static bool GetRecipeIsFavorite(XUi _xui, Recipe _recipe)
	{
		return CraftingManager.IsFavoriteRecipe(_recipe);
	}

	public static float GetRecipeCraftTime(XUi _xui, Recipe _recipe)
	{
		return _recipe.craftingTime;
	}
}
