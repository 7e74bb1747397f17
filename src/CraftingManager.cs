using System.Collections.Generic;

/// <summary>
/// The recipes the game knows, as recipes.xml declares them.
/// </summary>
public class CraftingManager
{
    private static List<Recipe> recipes = new List<Recipe>();

    private static HashSet<string> lockedRecipes = new HashSet<string>();

    private static HashSet<Recipe> favoriteRecipes = new HashSet<Recipe>();

    /// <summary>What unlocks a locked recipe.</summary>
    public enum RecipeLockTypes
    {
        Skill,
        Item,
        Quest
    }

    public static void ClearAllRecipes()
    {
        CraftingManager.recipes.Clear();
    }

    public static void AddRecipe(Recipe _recipe)
    {
        CraftingManager.recipes.Add(_recipe);
    }

    public static Recipe[] GetAllRecipes()
    {
        return CraftingManager.recipes.ToArray();
    }

    /// <summary>The recipes made at the crafting area (a workstation).</summary>
    public static List<Recipe> GetCraftingAreaRecipes(string _craftingArea)
    {
        return CraftingManager.recipes.FindAll(_r => _r.craftingArea == _craftingArea);
    }

    /// <summary>Locks or unlocks the recipe for the named item.</summary>
    public static void LockRecipe(string _itemName, bool _locked)
    {
        if (_locked)
        {
            CraftingManager.lockedRecipes.Add(_itemName);
        }
        else
        {
            CraftingManager.lockedRecipes.Remove(_itemName);
        }
    }

    public static int GetLockedRecipeCount()
    {
        return CraftingManager.lockedRecipes.Count;
    }

    public static bool IsRecipeLocked(string _itemName)
    {
        return CraftingManager.lockedRecipes.Contains(_itemName);
    }

    /// <summary>Whether the locked recipe is unlocked that way: skills unlock the recipes their levels name.</summary>
    public static bool GetLockedRecipeIsType(string _itemName, CraftingManager.RecipeLockTypes _type)
    {
        return _type == CraftingManager.RecipeLockTypes.Skill && CraftingManager.lockedRecipes.Contains(_itemName);
    }

    public static void ToggleFavoriteRecipe(Recipe _recipe)
    {
        if (!CraftingManager.favoriteRecipes.Remove(_recipe))
        {
            CraftingManager.favoriteRecipes.Add(_recipe);
        }
    }

    public static bool IsFavoriteRecipe(Recipe _recipe)
    {
        return CraftingManager.favoriteRecipes.Contains(_recipe);
    }
}
