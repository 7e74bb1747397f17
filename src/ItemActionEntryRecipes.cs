/// <summary>
/// Context action that opens the recipe list filtered by the selected stack as an ingredient.
/// </summary>
public class ItemActionEntryRecipes : BaseItemActionEntry
{
	public ItemActionEntryRecipes(XUiController _controller)
		: base(_controller, "lblContextActionSearchRecipes", "ui_game_symbol_craft", GamepadShortCut.DPadLeft)
	{
	}

	/// <summary>
	/// Always enabled, whatever the selected stack.
	/// </summary>
	public override void RefreshEnabled()
	{
		base.Enabled = true;
	}

	/// <summary>
	/// Closes windowpaging if it is open, then uses the first recipe list in a showing window
	/// group. If there is none, it opens the recipes window through the window selector and takes
	/// the first recipe list found. The stack comes from an item stack or creative stack
	/// controller; otherwise an empty stack is used.
	/// </summary>
	public override void OnActivated()
	{
		XUi xUi = base.ItemController.xui;
		if (xUi.playerUI.windowManager.IsWindowOpen("windowpaging"))
		{
			xUi.playerUI.windowManager.Close("windowpaging");
		}
		XUiController[] childrenByType = xUi.GetChildrenByType<XUiC_RecipeList>();
		XUiC_RecipeList xUiC_RecipeList = null;
		for (int i = 0; i < childrenByType.Length; i++)
		{
			if (childrenByType[i].WindowGroup != null && childrenByType[i].WindowGroup.isShowing)
			{
				xUiC_RecipeList = (XUiC_RecipeList)childrenByType[i];
				break;
			}
		}
		if (xUiC_RecipeList == null)
		{
			XUiC_WindowSelector.OpenSelectorAndWindow(xUi.playerUI.entityPlayer, "recipes");
			xUiC_RecipeList = (XUiC_RecipeList)xUi.GetChildByType<XUiC_RecipeList>();
		}
		ItemStack itemStack = ItemStack.Empty.Clone();
		if (base.ItemController is XUiC_ItemStack)
		{
			itemStack = ((XUiC_ItemStack)base.ItemController).ItemStack;
		}
		else if (base.ItemController is XUiC_CreativeStack)
		{
			itemStack = ((XUiC_CreativeStack)base.ItemController).ItemStack;
		}
		if (xUiC_RecipeList != null)
		{
			xUiC_RecipeList.SetRecipeDataByIngredientStack(itemStack);
		}
	}
}
