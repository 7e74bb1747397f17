/*
 * Feeds a recipe's ingredients, in order, into the child ingredient-entry rows. Setting Recipe, or
 * any backpack or toolbelt change while the window is open, marks the list dirty. The next Update
 * assigns ingredient i to row i and gives null to any extra rows, or to every row when there is no
 * recipe. Each assignment also makes that row re-render its counts.
 */
using System.Collections.Generic;

public class XUiC_IngredientList : XUiController
{
	private Recipe recipe;

	private bool isDirty;

	private List<XUiController> ingredientEntries = new List<XUiController>();

	public Recipe Recipe
	{
		get
		{
			return recipe;
		}
		set
		{
			recipe = value;
			isDirty = true;
		}
	}

	public override void Init()
	{
		base.Init();
		XUiController[] childrenByType = GetChildrenByType<XUiC_IngredientEntry>(null);
		for (int i = 0; i < childrenByType.Length; i++)
		{
			if (childrenByType[i] != null)
			{
				ingredientEntries.Add(childrenByType[i]);
			}
		}
	}

	public override void OnOpen()
	{
		base.OnOpen();
		// These handlers are attached only while the window is open, and OnClose removes the same
		// ones.
		xui.PlayerInventory.OnBackpackItemsChanged += HandleUpdate_BackPack;
		xui.PlayerInventory.OnToolbeltItemsChanged += HandleUpdate_ToolBelt;
	}

	public override void OnClose()
	{
		base.OnClose();
		xui.PlayerInventory.OnBackpackItemsChanged -= HandleUpdate_BackPack;
		xui.PlayerInventory.OnToolbeltItemsChanged -= HandleUpdate_ToolBelt;
	}

	private void HandleUpdate_ToolBelt()
	{
		isDirty = true;
	}

	private void HandleUpdate_BackPack()
	{
		isDirty = true;
	}

	public override void Update(float _dt)
	{
		if (isDirty)
		{
			if (recipe != null)
			{
				int count = ingredientEntries.Count;
				int count2 = recipe.ingredients.Count;
				for (int i = 0; i < count; i++)
				{
					XUiController xUiController = ingredientEntries[i];
					if (xUiController is XUiC_IngredientEntry)
					{
						XUiC_IngredientEntry xUiC_IngredientEntry = (XUiC_IngredientEntry)xUiController;
						// With 5 rows and 3 ingredients, rows 3 and 4 get null and show empty
						// text.
						xUiC_IngredientEntry.Ingredient = ((i >= count2) ? null : recipe.ingredients[i]);
					}
				}
			}
			else
			{
				int count3 = ingredientEntries.Count;
				for (int j = 0; j < count3; j++)
				{
					XUiController xUiController2 = ingredientEntries[j];
					if (xUiController2 is XUiC_IngredientEntry)
					{
						XUiC_IngredientEntry xUiC_IngredientEntry2 = (XUiC_IngredientEntry)xUiController2;
						xUiC_IngredientEntry2.Ingredient = null;
					}
				}
			}
			isDirty = false;
		}
		base.Update(_dt);
	}
}
