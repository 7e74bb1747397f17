using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The recipes of the workstations (craftingArea) the crafting window serves, favourites first,
/// each shown by one of the list's recipe entries, a page of them at a time; a search for an
/// ingredient narrows them, as does the category of the window's category list (the recipes whose
/// item is in that group). Pressing an entry selects its recipe.
/// </summary>
public class XUiC_RecipeList : XUiController
{
	/// <summary>The crafting areas of the workstation open; null is the player's own crafting.</summary>
	public string[] craftingArea = new string[] { null };

	private List<Recipe> currentRecipes = new List<Recipe>();

	private XUiC_RecipeEntry[] entries = new XUiC_RecipeEntry[0];

	private string category = string.Empty;

	private int page;

	public event XUiEvent_RecipeChangedEventHandler RecipeChanged;

	public event XUiEvent_PageNumberChangedEventHandler PageNumberChanged;

	/// <summary>The page shown, from 0; a change tells the listeners.</summary>
	public int Page
	{
		get
		{
			return this.page;
		}
		set
		{
			this.page = value;
			this.RefreshCurrentRecipes();
			if (this.PageNumberChanged != null)
			{
				this.PageNumberChanged(value);
			}
		}
	}

	public override void Init()
	{
		base.Init();
		this.entries = this.GetChildrenByType<XUiC_RecipeEntry>();
		for (int i = 0; i < this.entries.Length; i++)
		{
			this.entries[i].OnPress += this.Entry_OnPress;
		}
		XUiC_CategoryList categoryList = this.windowGroup.Controller.GetChildByType<XUiC_CategoryList>();
		if (categoryList != null)
		{
			categoryList.CategoryChanged += (_name, _displayName, _icon) => this.SetCategory(_name);
		}
	}

	public string GetCategory()
	{
		return this.category;
	}

	/// <summary>Shows the recipes of the category (all for the empty one) from the first page.</summary>
	public void SetCategory(string _category)
	{
		this.category = _category;
		this.Page = 0;
	}

	private void Entry_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		XUiC_RecipeEntry pressed = (XUiC_RecipeEntry)_sender;
		if (pressed.Recipe == null)
		{
			return;
		}
		for (int i = 0; i < this.entries.Length; i++)
		{
			this.entries[i].Selected = this.entries[i] == pressed;
		}
		if (this.RecipeChanged != null)
		{
			this.RecipeChanged(pressed.Recipe, pressed);
		}
	}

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
		List<Recipe> shown = this.currentRecipes.FindAll(_r => this.category == string.Empty || System.Array.Exists(ItemClass.GetForId(_r.itemValueType).Groups, _g => _g.Trim().Equals(this.category, System.StringComparison.OrdinalIgnoreCase)));
		for (int i = 0; i < this.entries.Length; i++)
		{
			XUiC_RecipeEntry entry = this.entries[i];
			int index = this.page * this.entries.Length + i;
			entry.RecipeList = this;
			entry.Recipe = index < shown.Count ? shown[index] : null;
			entry.HasIngredients = entry.Recipe != null && this.xui.PlayerInventory.HasItems(entry.Recipe.ingredients.ToArray(), 1);
		}
	}
}
