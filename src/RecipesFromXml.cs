/*
 * Loads and saves crafting recipes as XML. LoadRecipies clears CraftingManager, builds one Recipe
 * per recipe element, resolves each item name to an id through getItemId, adds the ingredients and
 * registers the recipe. Any failure is logged and returns false; recipes already added stay
 * registered. SaveRecipes writes the recipes from CraftingManager.GetAllRecipes using the
 * attribute names that LoadRecipies reads.
 */
using System;
using System.IO;
using System.Xml;

public class RecipesFromXml
{
	/// <summary>
	/// Replaces the recipes with the file's: one per &lt;recipe name&gt; (the item crafted), with the
	/// attributes and &lt;ingredient name count&gt; children that SaveRecipes writes. Every item named
	/// must exist.
	/// </summary>
	public static bool LoadRecipies(XmlFile _xmlFile)
	{
		try
		{
			CraftingManager.ClearAllRecipes();
			// GetElementsByTagName searches all descendants, so recipe elements are read at any
			// depth, not only as direct children of the root.
			foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("recipe"))
			{
				Recipe recipe = new Recipe();
				recipe.itemValueType = RecipesFromXml.getItemId(element.GetAttribute("name"));
				if (element.HasAttribute("count"))
				{
					// When count is absent, the Recipe keeps its default. int.Parse throws on text
					// that is not a number.
					recipe.count = int.Parse(element.GetAttribute("count"));
				}
				// bool.Parse accepts "true" or "false" in any case; other text throws and aborts
				// the load.
				recipe.scrapable = element.HasAttribute("scrapable") && bool.Parse(element.GetAttribute("scrapable"));
				recipe.tooltip = element.HasAttribute("tooltip") ? element.GetAttribute("tooltip") : null;
				recipe.craftingArea = element.HasAttribute("workstation") ? element.GetAttribute("workstation") : null;
				if (element.HasAttribute("craft_time"))
				{
					recipe.craftingTime = Utils.ParseFloat(element.GetAttribute("craft_time"));
				}
				if (element.HasAttribute("craft_tool"))
				{
					recipe.craftingToolType = RecipesFromXml.getItemId(element.GetAttribute("craft_tool"));
				}
				foreach (XmlElement ingredient in element.GetElementsByTagName("ingredient"))
				{
					string name = ingredient.GetAttribute("name");
					// The wildcard marker sets a flag instead of adding an ingredient, and its
					// count is never read.
					if (name == "[Wildcard]")
					{
						recipe.wildcardForgeCategory = true;
						continue;
					}
					// A missing count makes GetAttribute return an empty string, so int.Parse
					// throws and aborts the load.
					recipe.AddIngredient(new ItemValue(RecipesFromXml.getItemId(name)), int.Parse(ingredient.GetAttribute("count")));
				}
				CraftingManager.AddRecipe(recipe);
			}
			return true;
		}
		catch (Exception ex)
		{
			Log.Error("Loading XML: " + _xmlFile.Filename + " -> " + ex.Message + ".");
			return false;
		}
	}

	/// <summary>
	/// Throws for an unknown name, which turns the whole LoadRecipies call into a false result.
	/// </summary>
	private static int getItemId(string _itemName)
	{
		ItemClass itemClass = ItemClass.GetItemClass(_itemName);
		if (itemClass == null)
		{
			throw new Exception("Unknown item " + _itemName);
		}
		return itemClass.Id;
	}

	public static bool SaveRecipes(string _filename)
	{
		// The writer is created before the try block, so if the file cannot be opened nothing
		// needs disposing. An existing file is overwritten.
		StreamWriter streamWriter = new StreamWriter(_filename);
		try
		{
			streamWriter.WriteLine("<recipes>");
			streamWriter.WriteLine("\t<!-- Items -->");
			Recipe[] allRecipes = CraftingManager.GetAllRecipes();
			foreach (Recipe recipe in allRecipes)
			{
				string str = "\t<recipe name=\"" + recipe.GetName() + "\"";
				string str2 = " count=\"" + recipe.count + "\"";
				// A bool is written as "True" or "False", which bool.Parse in LoadRecipies reads
				// back.
				string str3 = " scrapable=\"" + recipe.scrapable + "\"";
				string str4 = (recipe.tooltip != null) ? (" tooltip=\"" + recipe.tooltip + "\"") : string.Empty;
				// A tool id of 0 means no tool, and then the attribute is omitted.
				string str5 = (recipe.craftingToolType != 0) ? (" craft_tool=\"" + ItemClass.GetForId(recipe.craftingToolType).GetItemName() + "\"") : string.Empty;
				string str6;
				if (recipe.craftingArea != null && recipe.craftingArea.Length > 0)
				{
					str6 = " workstation=\"" + recipe.craftingArea + "\"";
				}
				else
				{
					str6 = string.Empty;
				}
				streamWriter.WriteLine(string.Format("{0}{1}{2}{3}{4}{5}>", new object[]
				{
					str,
					str2,
					str3,
					str4,
					str6,
					str5
				}));
				for (int j = 0; j < recipe.ingredients.Count; j++)
				{
					ItemStack itemStack = recipe.ingredients[j];
					// Ingredients that are null or whose item id no longer resolves are skipped,
					// so they are missing from the written file.
					if (itemStack != null && itemStack.itemValue != null && ItemClass.GetForId(itemStack.itemValue.type) != null)
					{
						streamWriter.Write("\t\t");
						streamWriter.Write("<ingredient name=\"" + ItemClass.GetForId(itemStack.itemValue.type).GetItemName() + "\"" + " count=\"" + itemStack.count + "\"" + "/>");
						streamWriter.WriteLine(string.Empty);
					}
				}
				if (recipe.wildcardForgeCategory)
				{
					streamWriter.Write("\t\t");
					// The wildcard is always written with count 1; the loader ignores the count.
					streamWriter.Write("<ingredient name=\"[Wildcard]\" count=\"" + 1 + "\"" + "/>");
					streamWriter.WriteLine(string.Empty);
				}
				streamWriter.WriteLine("\t</recipe>");
			}
			streamWriter.WriteLine("</recipes>");
			streamWriter.Flush();
			streamWriter.Close();
			return true;
		}
		finally
		{
			// If an exception is thrown mid-write, the file keeps whatever was written so far and
			// the exception propagates; false is never returned.
			streamWriter.Dispose();
		}
	}
}
