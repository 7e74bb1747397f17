/*
 * A recipe list row: it holds one recipe and notes whether that recipe's crafting area is one of
 * the owning list's areas. It supplies binding values such as name, icon, colors and requirement
 * labels, and tints its icon background for the selected, hovered and idle states. Init finds the
 * child views by ID. RecipeList must be assigned and Init run before Recipe is set, because the
 * setter reads the list's areas and writes the background color. Update sends a hover exit when
 * the pointer has moved elsewhere.
 */
using UnityEngine;

public class XUiC_RecipeEntry : XUiC_SelectableEntry
{
	/// <summary>
	/// A null recipe means an empty row, and every binding case then returns a fixed default.
	/// </summary>
	private Recipe recipe;

	/// <summary>
	/// OnHovered sets this and Update reads it to detect a hover exit that never arrived.
	/// </summary>
	private bool isOver;

	private bool mIsDirty;

	private bool hasIngredients;

	private XUiV_Label mIngredientsLabel;

	private XUiV_Sprite bgSprite;

	private XUiV_Sprite favoriteIcon;

	private XUiV_Sprite hardLockedIcon;

	private XUiV_Sprite mIconBG;

	public XUiC_RecipeList RecipeList;

	private bool isCurrentWorkstation;

	public bool HasIngredients
	{
		get
		{
			return hasIngredients;
		}
		set
		{
			hasIngredients = value;
			// Refreshing here lets the hasingredients and quickkeyvisible bindings pick up the new
			// value at once.
			RefreshBindings();
		}
	}

	public bool IsCurrentWorkstation
	{
		get
		{
			return isCurrentWorkstation;
		}
		private set
		{
			isCurrentWorkstation = value;
		}
	}

	public Recipe Recipe
	{
		get
		{
			return recipe;
		}
		set
		{
			recipe = value;
			mIsDirty = true;
			RefreshBindings();
			// The flag is reset first, so a null recipe or a recipe with no matching area in
			// RecipeList.craftingArea leaves it false.
			IsCurrentWorkstation = false;
			if (recipe != null)
			{
				for (int i = 0; i < RecipeList.craftingArea.Length; i++)
				{
					if (RecipeList.craftingArea[i] == recipe.craftingArea)
					{
						IsCurrentWorkstation = true;
						break;
					}
				}
			}
			// A selected row keeps the highlight set by SelectedChanged, so only an unselected row
			// returns to idle gray 64.
			if (!Selected)
			{
				mIconBG.Color = new Color32(64, 64, 64, byte.MaxValue);
			}
		}
	}

	protected override void SelectedChanged(bool isSelected)
	{
		// Selection can change before Init has found the background view, so this check avoids a
		// null write.
		if (mIconBG != null)
		{
			mIconBG.Color = (isSelected ? new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue) : new Color32(64, 64, 64, byte.MaxValue));
			mIconBG.SpriteName = (isSelected ? "ui_game_select_row_highlight" : "ui_game_symbol_circle");
		}
	}

	public override void Init()
	{
		base.Init();
		for (int i = 0; i < children.Count; i++)
		{
			XUiView viewComponent = children[i].ViewComponent;
			// IDs are compared in lower case, so matching ignores case. Children with other IDs
			// are skipped, and a view of the wrong type leaves its field null.
			if (viewComponent.ID.ToLower() == "ingredients")
			{
				mIngredientsLabel = viewComponent as XUiV_Label;
			}
			else if (viewComponent.ID.ToLower() == "favoriteicon")
			{
				favoriteIcon = viewComponent as XUiV_Sprite;
			}
			else if (viewComponent.ID.ToLower() == "hardlockedicon")
			{
				hardLockedIcon = viewComponent as XUiV_Sprite;
			}
			else if (viewComponent.ID.ToLower() == "entrybg")
			{
				bgSprite = viewComponent as XUiV_Sprite;
			}
			else if (viewComponent.ID.ToLower() == "background")
			{
				mIconBG = viewComponent as XUiV_Sprite;
			}
		}
		mIsDirty = true;
	}

	protected override void OnHovered(OnHoverEventArgs _e)
	{
		isOver = _e.IsOver;
		// Only an unselected row with a recipe reacts: hovering lightens 64 to 96 and plays a
		// sound, and leaving restores 64.
		if (mIconBG != null && recipe != null)
		{
			if (!Selected)
			{
				if (_e.IsOver)
				{
					mIconBG.Color = new Color32(96, 96, 96, byte.MaxValue);
					Audio.Manager.PlayInsidePlayerHead("open");
				}
				else
				{
					mIconBG.Color = new Color32(64, 64, 64, byte.MaxValue);
				}
			}
		}
		base.OnHovered(_e);
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		switch (binding.FieldName)
		{
		case "hasitem":
			value = (recipe != null).ToString();
			return true;
		case "name":
			value = ((recipe == null) ? string.Empty : Localization.Get(recipe.GetName()));
			return true;
		case "icon":
			value = ((recipe == null) ? string.Empty : recipe.GetIcon());
			return true;
		case "iconfgcolor":
			// The tint starts as white and is replaced only when the item class is found. White is
			// written as "255,255,255,255".
			Color32 tint = Color.white;
			if (recipe != null)
			{
				ItemClass forId = ItemClass.GetForId(recipe.itemValueType);
				if (forId != null)
				{
					tint = forId.GetIconTint();
				}
			}
			value = string.Format("{0},{1},{2},{3}", tint.r, tint.g, tint.b, tint.a);
			return true;
		case "isfavorite":
			value = ((recipe == null) ? "false" : XUiM_Recipes.GetRecipeIsFavorite(xui, recipe).ToString());
			return true;
		case "currentcraftingarea":
			// This yields false only when the recipe is at the current workstation and not
			// unlockable. It yields true for no recipe, for another area, or when the recipe is
			// unlockable.
			value = ((recipe == null) ? "true" : (!IsCurrentWorkstation || XUiM_Recipes.GetRecipeIsUnlockable(xui, recipe)).ToString());
			return true;
		case "hasingredients":
			value = ((recipe == null) ? "true" : HasIngredients.ToString());
			return true;
		case "quickkeyvisible":
			// The color starts as gray 148. With ingredients it becomes recipe_color_ok, or white
			// if that attribute is absent. Without ingredients it becomes recipe_color_bad, or
			// stays gray.
			if (recipe != null)
			{
				Color32 color = new Color32(148, 148, 148, byte.MaxValue);
				if (HasIngredients)
				{
					if (CustomAttributes.ContainsKey("recipe_color_ok"))
					{
						color = Utils.ParseColor32(CustomAttributes["recipe_color_ok"]);
					}
					else
					{
						color = Color.white;
					}
				}
				else if (CustomAttributes.ContainsKey("recipe_color_bad"))
				{
					color = Utils.ParseColor32(CustomAttributes["recipe_color_bad"]);
				}
				value = $"{color.r},{color.g},{color.b},{color.a}";
			}
			else
			{
				value = "255,255,255,255";
			}
			return true;
		case "name_color":
			if (recipe != null)
			{
				Color32 color32 = ((!XUiM_Recipes.GetRecipeIsUnlocked(xui, recipe)) ? Color.gray : Color.white);
				value = $"{color32.r},{color32.g},{color32.b},{color32.a}";
			}
			else
			{
				value = "255,255,255,255";
			}
			return true;
		case "unlock_requirement":
			if (recipe != null)
			{
				// Lock types are tried in the order Skill, Item, Quest. If none matches, value
				// keeps whatever the caller passed in.
				if (IsCurrentWorkstation)
				{
					if (XUiM_Recipes.GetRecipeIsUnlockable(xui, recipe))
					{
						if (CraftingManager.GetLockedRecipeIsType(recipe.GetName(), CraftingManager.RecipeLockTypes.Skill))
						{
							value = "Crafting Skill";
						}
						else if (CraftingManager.GetLockedRecipeIsType(recipe.GetName(), CraftingManager.RecipeLockTypes.Item))
						{
							value = "xuiRecipeRequirement";
						}
						else if (CraftingManager.GetLockedRecipeIsType(recipe.GetName(), CraftingManager.RecipeLockTypes.Quest))
						{
							value = "QUEST";
						}
					}
					else
					{
						value = "xuiRecipeRequirement";
					}
				}
				else
				{
					switch (recipe.craftingArea)
					{
					case "personalworkstation":
						value = "xuiCrafting";
						break;
					case "workbench":
						value = "xuiRepair";
						break;
					case "forge":
						value = "xuiSmelt";
						break;
					case "chemistrystation":
						value = "xuiChemistry";
						break;
					case "campfire":
						value = "xuiCook";
						break;
					default:
						value = "xuiCraft";
						break;
					}
				}
			}
			else
			{
				value = "xuiRecipeRequirement";
			}
			return true;
		default:
			return false;
		}
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// When the camera's hovered object is no longer this row's game object, a synthetic exit
		// clears isOver and restores the idle tint.
		if (isOver && xui.playerUI.uiCamera.hoveredObject != ViewComponent.UiTransform.gameObject)
		{
			OnHovered(new OnHoverEventArgs(_isOver: false));
		}
	}

	public void Refresh()
	{
		mIsDirty = true;
		RefreshBindings();
	}
}
