/*
 * Keeps a crafting header panel in step with its category list, its recipe list and the crafting
 * manager. The event handlers only store values and raise a dirty flag. Update is the single place
 * that writes those values into the label and sprite views, and it does so only while the window
 * group is showing. Every child view is optional, so each write is guarded by a null check. The
 * recipe-unlock subscription exists only between OnOpen and OnClose, so those two calls must stay
 * paired.
 */
using UnityEngine;

public class XUiC_CraftingListInfo : XUiController
{
    /// <summary>
    /// Passed to Localization.Get as a key until a category change replaces it.
    /// </summary>
    private string categoryName = "xuiRecipes";

    private string categoryIcon = "ui_game_symbol_hammer";

    /// <summary>
    /// Set by any change that needs a redraw; only the refresh in Update clears it.
    /// </summary>
    private bool isDirty;

    private XUiV_Label labelCategoryName;

    private XUiV_Label labelPage;

    private XUiV_Sprite spriteIcon;

    private XUiV_Label labelRecipesUnlocked;

    private XUiC_CategoryList categoryList;

    private int pageIndex;

    public string CategoryName
    {
        get
        {
            return this.categoryName;
        }
        set
        {
            // OR-assigns, so setting the same name leaves an already pending refresh in place
            // rather than cancelling it.
            this.isDirty |= (this.categoryName != value);
            this.categoryName = value;
        }
    }

    public override void Init()
	{
		base.Init();
		// Each lookup may fail; a missing child leaves its field null, and the matching write in
		// Update is then skipped.
		XUiController childById = base.GetChildById("icon");
		if (childById != null)
		{
			this.spriteIcon = (childById.ViewComponent as XUiV_Sprite);
		}
		XUiController childById2 = base.GetChildById("category");
		if (childById2 != null)
		{
			this.labelCategoryName = (childById2.ViewComponent as XUiV_Label);
		}
		childById2 = base.GetChildById("recipesUnlocked");
		if (childById2 != null)
		{
			this.labelRecipesUnlocked = (childById2.ViewComponent as XUiV_Label);
		}
		XUiController childById3 = base.GetChildById("categories");
		if (childById3 != null)
		{
			this.categoryList = (XUiC_CategoryList)childById3;
			this.categoryList.CategoryChanged += new XUiEvent_CategoryChangedEventHandler(this.HandleCategoryChanged);
		}
		XUiController childById4 = base.GetChildById("recipes");
		if (childById4 != null)
		{
			((XUiC_RecipeList)childById4).PageNumberChanged += new XUiEvent_PageNumberChangedEventHandler(this.HandlePageNumberChanged);
		}
		XUiController childById5 = base.GetChildById("pageNumber");
		if (childById5 != null)
		{
			this.labelPage = (childById5.ViewComponent as XUiV_Label);
		}
		// Forces the first refresh, and keeps the controller dormant until OnOpen wakes it.
		this.isDirty = true;
		base.IsDormant = true;
	}

    private void HandleCategoryChanged(string _sender, string _categoryName, string _categoryIcon)
    {
        // Goes through the property so that a redraw is requested only when the name actually
        // differs.
        this.CategoryName = _categoryName;
        this.categoryIcon = _categoryIcon;
    }

    private void HandlePageNumberChanged(int _pageNumber)
    {
        this.isDirty |= (this.pageIndex != _pageNumber);
        this.pageIndex = _pageNumber;
    }

    public override void Update(float _dt)
    {
        // Returning early keeps isDirty set, so pending changes are drawn once the window shows
        // again; base.Update is skipped as well.
        if (!base.windowGroup.isShowing)
        {
            return;
        }
        if (this.isDirty)
        {
            if (this.labelCategoryName != null)
            {
                this.labelCategoryName.Text = Localization.Get(this.categoryName, string.Empty);
            }
            if (this.spriteIcon != null)
            {
                this.spriteIcon.SpriteName = this.categoryIcon;
            }
            if (this.labelPage != null)
            {
                // pageIndex is zero-based, so index 0 shows as "1".
                this.labelPage.Text = (this.pageIndex + 1).ToString();
            }
            if (this.labelRecipesUnlocked != null)
            {
                this.labelRecipesUnlocked.Text = string.Format("{0}/{1}", CraftingManager.GetUnlockedRecipeCount(), CraftingManager.GetLockedRecipeCount());
            }
            this.isDirty = false;
        }
        base.Update(_dt);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        this.isDirty = true;
        base.IsDormant = false;
        // OnClose removes this handler with a fresh delegate, which works because delegates
        // compare equal by target and method.
        CraftingManager.RecipeUnlocked += new CraftingManager.OnRecipeUnlocked(this.HandleRecipeUnlocked);
    }

    public override void OnClose()
    {
        base.OnClose();
        base.IsDormant = true;
        CraftingManager.RecipeUnlocked -= new CraftingManager.OnRecipeUnlocked(this.HandleRecipeUnlocked);
    }

    private void HandleRecipeUnlocked(string _name)
    {
        this.isDirty = true;
    }

    public void HandleSplitScreen(bool isSplitScreen)
    {
        // Passes the split-screen state to every text input found among the children.
        foreach (XUiC_TextInput textInput in this.GetChildrenByType<XUiC_TextInput>(null))
        {
            textInput.HandleSplitScreenChanged(isSplitScreen);
        }
    }
}
