using System.IO;

public class RecipesFromXml
{
	public static bool SaveRecipes(string _filename)
	{
		// The file is overwritten. The method returns true whenever it reaches the end.
		StreamWriter streamWriter = new StreamWriter(_filename);
		streamWriter.WriteLine("<recipes>");
		streamWriter.WriteLine("\t<!-- Items -->");
		Recipe[] allRecipes = CraftingManager.GetAllRecipes();
		foreach (Recipe recipe in allRecipes)
		{
			string str = "\t<recipe name=\"" + recipe.GetName() + "\"";
			string str2 = " count=\"" + recipe.count + "\"";
			// A bool is written as "True" or "False".
			string str3 = " scrapable=\"" + recipe.scrapable + "\"";
			string str4 = (recipe.tooltip != null) ? (" tooltip=\"" + recipe.tooltip + "\"") : string.Empty;
			// A tool type of 0 means no tool, so the attribute is omitted.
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
			string str7 = str6;
			// Attributes are written in the order name, count, scrapable, tooltip, workstation,
			// craft_tool.
			streamWriter.WriteLine(string.Format("{0}{1}{2}{3}{4}{5}>", new object[]
			{
				str,
				str2,
				str3,
				str4,
				str7,
				str5
			}));
			for (int j = 0; j < recipe.ingredients.Count; j++)
			{
				ItemStack itemStack = recipe.ingredients[j];
				// Null ingredients and ingredients whose item id is unknown are skipped without
				// notice.
				if (itemStack != null && itemStack.itemValue != null && ItemClass.GetForId(itemStack.itemValue.type) != null)
				{
					streamWriter.Write("\t\t");
					streamWriter.Write("<ingredient name=\"" + ItemClass.GetForId(itemStack.itemValue.type).GetItemName() + "\"" + " count=\"" + itemStack.count + "\"" + "/>");
					streamWriter.WriteLine(string.Empty);
				}
			}
			// The wildcard is written after the regular ingredients, always with count 1.
			if (recipe.wildcardForgeCategory)
			{
				streamWriter.Write("\t\t");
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
}
