/*
 * Shows details of the recipe selected in the crafting UI: name, icon, tint, category sprite,
 * description, total craft time and the required workstation tool. Init finds the child controls
 * and subscribes to the recipe list's RecipeChanged and the craft counter's OnCountChanged. Both
 * handlers only store the new state and set IsDirty. Update does work only while the window group
 * is showing: when dirty, it rebuilds the ingredient list, action list and tool row, then
 * refreshes the bindings, which GetBindingValue answers from selectedRecipe and recipeCount.
 * ParseAttribute reads the colour and sprite pairs the tool row uses for met and unmet tool
 * requirements.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiC_CraftingInfoWindow : XUiC_InfoWindow {
	public override void Init()
	{
		// The window starts dormant and becomes active only between OnOpen and OnClose.
		base.Init();
		this.iconControl = base.GetChildById("icon");
		this.categoryControl = base.GetChildById("category");
		this.descriptionControl = base.GetChildById("description");
		this.nameControl = base.GetChildById("name");
		this.itemTimeControl = base.GetChildById("timer");
		this.toolsControl = base.GetChildById("craftingtools");
		this.toolIconControl = base.GetChildById("WsToolName");
		this.toolNameControl = base.GetChildById("ToolName");
		this.itemActionList = (XUiC_ItemActionList)base.GetChildById("itemActions");
		this.recipeCraftCount = base.GetChildByType<XUiC_RecipeCraftCount>();
		if (this.recipeCraftCount != null)
		{
			this.recipeCraftCount.OnCountChanged += this.RecipeCraftCount_OnCountChanged;
		}
		// The recipe and category lists are looked up across the whole window group's controller
		// rather than only under this window.
		this.recipeList = this.windowGroup.Controller.GetChildByType<XUiC_RecipeList>();
		if (this.recipeList != null)
		{
			this.recipeList.RecipeChanged += this.recipeList_SelectionChanged;
		}
		this.categoryList = this.windowGroup.Controller.GetChildByType<XUiC_CategoryList>();
		this.ingredientList = base.GetChildByType<XUiC_IngredientList>();
		base.IsDormant = true;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		base.IsDormant = false;
	}

	public override void OnClose()
	{
		base.OnClose();
		base.IsDormant = true;
	}

	private void RecipeCraftCount_OnCountChanged(XUiController _sender, OnCountChangedEventArgs _e)
	{
		// Only stores the count and marks the window dirty; the craft time binding is recomputed
		// on the next Update.
		this.recipeCount = _e.Count;
		this.IsDirty = true;
	}

	public override void Deselect()
	{
		// Clears the selected flag on the current entry but keeps the reference to it.
		if (this.recipeEntry != null)
		{
			this.recipeEntry.Selected = false;
		}
	}

	public void SetCategory(string category)
	{
		// Each list is updated only when its category differs from the requested one.
		if (this.categoryList != null && this.categoryList.GetCategory() != category)
		{
			this.categoryList.SetCategory(category);
		}
		if (this.recipeList != null && this.recipeList.GetCategory() != category)
		{
			this.recipeList.SetCategory(category);
		}
	}

	public override void Update(float _dt)
	{
		// While hidden nothing runs, but IsDirty stays set, so pending changes apply once the
		// window is shown.
		if (!base.windowGroup.isShowing)
		{
			return;
		}
		base.Update(_dt);
		if (this.IsDirty)
		{
			// Both info panels are resolved lazily from the itemActionEntryCraftInfo group on the
			// first dirty update.
			if (this.entityDescriptionInfo == null)
			{
				this.entityDescriptionInfo = (XUiC_InfoWindow)base.xui.FindWindowGroupByName("itemActionEntryCraftInfo").GetChildById("entityDescriptionInfo");
			}
			if (this.itemDescriptionInfo == null)
			{
				this.itemDescriptionInfo = (XUiC_ItemInfoWindow)base.xui.FindWindowGroupByName("itemActionEntryCraftInfo").GetChildById("itemInfo");
			}
			// selectedRecipe is re-read from the entry on every dirty update, and all bindings
			// read it.
			this.selectedRecipe = ((this.recipeEntry == null) ? null : this.recipeEntry.Recipe);
			bool flag = this.selectedRecipe != null;
			// With no recipe selected and the item info hidden, the entity description panel is
			// shown instead.
			if (this.entityDescriptionInfo != null && !flag && !this.itemDescriptionInfo.ViewComponent.IsVisible)
			{
				this.entityDescriptionInfo.ViewComponent.IsVisible = true;
			}
			// Returning here leaves IsDirty set, so this block runs again on every frame.
			if (this.iconControl == null)
			{
				return;
			}
			XUiV_Sprite xuiV_Sprite = this.iconControl.ViewComponent as XUiV_Sprite;
			XUiV_Label xuiV_Label = this.nameControl.ViewComponent as XUiV_Label;
			XUiV_Sprite xuiV_Sprite2 = this.categoryControl.ViewComponent as XUiV_Sprite;
			XUiV_Label xuiV_Label2 = this.descriptionControl.ViewComponent as XUiV_Label;
			XUiV_Label xuiV_Label3 = this.itemTimeControl.ViewComponent as XUiV_Label;
			if (this.ingredientList != null)
			{
				this.ingredientList.Recipe = this.selectedRecipe;
			}
			// The action list is in Crafting mode only when a recipe is selected, otherwise
			// NoMode.
			this.itemActionList.SetCraftingActionList((!flag) ? XUiC_ItemActionList.ItemActionListTypes.NoMode : XUiC_ItemActionList.ItemActionListTypes.Crafting, this.recipeEntry);
			XUiC_WorkstationToolGrid xuiC_WorkstationToolGrid = this.windowGroup.Controller.GetChildByType<XUiC_WorkstationToolGrid>();
			// The tool row is shown only when a tool grid exists and the recipe's craftingToolType
			// is non-zero.
			if (xuiC_WorkstationToolGrid != null && this.recipeEntry != null && this.recipeEntry.Recipe != null && this.recipeEntry.Recipe.craftingToolType != 0)
			{
				this.toolsControl.ViewComponent.IsVisible = true;
				ItemClass forId = ItemClass.GetForId(this.recipeEntry.Recipe.craftingToolType);
				string text = string.Empty;
				if (forId != null)
				{
					if (forId.IsBlock())
					{
						text = Block.list[forId.Id].GetLocalizedBlockName();
					}
					else
					{
						text = forId.GetLocalizedItemName();
					}
					// The format string comes from the WsToolName localization key when it exists;
					// otherwise "{0}" shows the bare tool name.
					string itemNameFormatter = XUiC_CraftingInfoWindow.k_defaultName;
					if (Localization.dictionary.ContainsKey(XUiC_CraftingInfoWindow.WsToolName))
					{
						itemNameFormatter = Localization.Get(XUiC_CraftingInfoWindow.WsToolName, string.Empty);
					}
					((XUiV_Label)this.toolNameControl.ViewComponent).Text = string.Format(itemNameFormatter, text);
					// The colour and sprite pairs are set by ParseAttribute: pair 1 when the tool
					// grid meets the requirement, pair 2 when it does not.
					if (xuiC_WorkstationToolGrid.HasRequirement(this.recipeEntry.Recipe))
					{
						((XUiV_Sprite)this.toolIconControl.ViewComponent).Color = this.color1;
						((XUiV_Sprite)this.toolIconControl.ViewComponent).SpriteName = this.spriteName1;
					}
					else
					{
						((XUiV_Sprite)this.toolIconControl.ViewComponent).Color = this.color2;
						((XUiV_Sprite)this.toolIconControl.ViewComponent).SpriteName = this.spriteName2;
					}
				}
			}
			else
			{
				this.toolsControl.ViewComponent.IsVisible = false;
			}
			// Bindings refresh before IsDirty is cleared, so the new recipe state is what gets
			// shown.
			this.RefreshBindings(false);
			this.IsDirty = false;
		}
	}

	/// <summary>
	/// Unknown fields return false here instead of going to the base class.
	/// </summary>
	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		string text;
		Color32 color;
		if ((text = binding.FieldName) != null)
		{
			if (bindingIndices == null) {
				bindingIndices = new Dictionary<string, int>(6) {
					{ "label", 0 },
					{ "icon", 1 },
					{ "iconcolor", 2 },
					{ "category", 3 },
					{ "description", 4 },
					{ "itemtime", 5 }
				};
			}

			if (bindingIndices.TryGetValue(text, out int num)) {
				switch (num) {
					case 0:
						// The localized recipe name is shown in upper case.
						value = (this.selectedRecipe == null) ? string.Empty : Localization.Get(this.selectedRecipe.GetName(), string.Empty).ToUpper();
						return true;
					case 1:
						value = ((this.selectedRecipe == null) ? string.Empty : this.selectedRecipe.GetIcon());
						return true;
					case 2:
						// The default is white; the item's CustomIconTint overrides it, and the
						// result is written as Color32 bytes, such as "255,255,255,255".
						color = Color.white;
						if (this.selectedRecipe != null) {
							ItemClass forId = ItemClass.GetForId(this.selectedRecipe.itemValueType);
							if (forId != null)
								color = forId.CustomIconTint;
						}
						value = string.Format("{0},{1},{2},{3}", new object[] { color.r, color.g, color.b, color.a });
						return true;
					case 3:
						// Uses the category list's current sprite, not one taken from the recipe.
						value = ((this.selectedRecipe == null) ? string.Empty : this.categoryList.CurrentCategorySpriteName);
						return true;
					case 4:
						string text2 = string.Empty; //description
						if (this.selectedRecipe != null) {
							ItemClass forId2 = ItemClass.GetForId(this.selectedRecipe.itemValueType);
							if (forId2 != null) {
								// Blocks take their description key from Block.list and items from
								// the item class. Text is shown only when the key is in the
								// localization dictionary; otherwise the description is empty.
								if (forId2.IsBlock()) {
									string descriptionKey = Block.list[this.selectedRecipe.itemValueType].DescriptionKey;
									if (Localization.dictionary.ContainsKey(descriptionKey))
										text2 = Localization.Get(descriptionKey, string.Empty);
								} else {
									string itemDescriptionKey = forId2.GetItemDescriptionKey();
									if (Localization.dictionary.ContainsKey(itemDescriptionKey))
										text2 = Localization.Get(itemDescriptionKey, string.Empty);
								}
							}
						}
						value = text2;
						return true;
					case 5:
						value = string.Empty;
						if (this.selectedRecipe != null) {
							float recipeCraftTime = XUiM_Recipes.GetRecipeCraftTime(base.xui, this.selectedRecipe);
							// (count − 1) × time + time equals count × time; for example 10 s × 3
							// gives 30. Adding 0.5 before StringFormatTime truncates turns that
							// truncation into rounding to the nearest second.
							float num2 = recipeCraftTime * (float)(this.recipeCount - 1) + recipeCraftTime;
							value = this.StringFormatTime(num2 + 0.5f);
						}
						return true;
				}
			}
		}
		return false;
	}

    /// <summary>
    /// Formats the time as minutes and seconds, each padded to at least two digits and separated by
    /// a space: 125.7 gives "02 05" and 6000 gives "100 00".
    /// </summary>
    private string StringFormatTime(float time)
    {
		string format = "{0} {1}";
		int minutes = (int)time / 60;
		string text = minutes.ToString("0").PadLeft(2, '0');
		int seconds = (int)time % 60;
		return string.Format(format, text, seconds.ToString("0").PadLeft(2, '0'));
    }

	public void SetRecipe(XUiC_RecipeEntry _recipeEntry)
	{
		this.recipeEntry = _recipeEntry;
		if (this.recipeCraftCount != null)
		{
			// Every new recipe resets the count to 1, then reads the value back from the counter
			// control.
			this.recipeCraftCount.Count = 1;
			this.recipeCount = this.recipeCraftCount.Count;
		}
		else
		{
			this.recipeCount = 1;
		}
		this.IsDirty = true;
	}

	private void recipeList_SelectionChanged(Recipe _recipe, XUiC_RecipeEntry _recipeEntry)
	{
		// Makes this window visible when a recipe is picked while the group is showing, then
		// applies the selection.
		if (this.WindowGroup.isShowing)
		{
			this.ViewComponent.IsVisible = true;
		}
		this.SetRecipe(_recipeEntry);
	}

	public override bool ParseAttribute(string attribute, string value, XUiController _parent)
	{
		// Attributes the base class handles take priority; the lookup table below is static and
		// built once.
		if (base.ParseAttribute(attribute, value, _parent))
		{
			return true;
		}
		if (attribute != null)
		{
			if (XUiC_CraftingInfoWindow.attribIndices == null)
			{
				XUiC_CraftingInfoWindow.attribIndices = new Dictionary<string, int>(4)
				{
					{ "color_craftable_true", 0 },
					{ "color_craftable_false", 1 },
					{ "spriteName_craftable_true", 2 },
					{ "spriteName_craftable_false", 3 }
				};
			}
			int num;
			if (XUiC_CraftingInfoWindow.attribIndices.TryGetValue(attribute, out num))
			{
				switch (num)
				{
					case 0:
						this.color1 = Utils.ParseColor32(value);
						return true;
					case 1:
						this.color2 = Utils.ParseColor32(value);
						return true;
					case 2:
						this.spriteName1 = value;
						return true;
					case 3:
						this.spriteName2 = value;
						return true;
				}
			}
		}
		return false;
	}

	public void RefreshRecipe()
	{
		// Asks the craft counter to recompute its maximum count.
		if (this.recipeCraftCount != null)
		{
			this.recipeCraftCount.CalculateMaxCount();
		}
	}

	/// <summary>
	/// Fallback format that shows the tool name unchanged when no WsToolName localization exists.
	/// </summary>
	private const string k_defaultName = "{0}";
	private const string WsToolName = "WsToolName";

	private XUiController iconControl;
	private XUiController nameControl;
	private XUiController categoryControl;
	private XUiController descriptionControl;
	private XUiController itemTimeControl;
	private XUiC_IngredientList ingredientList;
	private XUiC_CategoryList categoryList;
	private XUiC_ItemActionList itemActionList;
	private XUiC_RecipeList recipeList;
	private XUiC_InfoWindow entityDescriptionInfo;
	private XUiC_ItemInfoWindow itemDescriptionInfo;
	private XUiC_RecipeCraftCount recipeCraftCount;
	private Recipe selectedRecipe;
	/// <summary>
	/// How many crafts the time binding multiplies by; it is reset to 1 by SetRecipe and updated by
	/// OnCountChanged.
	/// </summary>
	private int recipeCount;
	private XUiC_RecipeEntry recipeEntry;
	private XUiController toolsControl;
	private XUiController toolIconControl;
	private XUiController toolNameControl;
	/// <summary>
	/// color1 and spriteName1 are used when the tool requirement is met; color2 and spriteName2
	/// when it is not.
	/// </summary>
	private Color color1;
	private Color color2;
	private string spriteName1;
	private string spriteName2;
	private static Dictionary<string, int> bindingIndices;
	private static Dictionary<string, int> attribIndices;
}
