/*
 * Builds the craft action for a recipe entry. The constructor picks label, icon and sound from the
 * recipe's crafting area. RefreshEnabled decides whether the action can run and records a
 * CraftStatus, which OnDisabledActivate turns into a tooltip. OnActivated checks that ingredients
 * are held for the selected craft count and builds a copy of the recipe with the computed craft
 * time and concrete quality items. It queues that copy in the showing crafting window group and
 * then removes the ingredients. RefreshEnabled has to run before OnDisabledActivate, because that
 * method reads craftStatus and msgCraft.
 */
using System.Linq;
using UnityEngine;

public class ItemActionEntryCraft : BaseItemActionEntry
{
	/// <summary>
	/// Why the action was last disabled; the field keeps its default Success until a check fails,
	/// and a later passing refresh does not reset it.
	/// </summary>
	private enum CraftStatus
	{
		Success,
		Locked,
		InvalidIngredients,
		NotCurrentWorkstation,
		CraftingStationRequired
	}

	private CraftStatus craftStatus;

	private XUiC_RecipeCraftCount recipeCount;

	/// <summary>
	/// Text from the crafting window group, shown for CraftingStationRequired; it is only set when
	/// the station requirements check fails.
	/// </summary>
	private string msgCraft = string.Empty;

	/// <summary>
	/// Campfire, hcworkbenchnew and workbench replace label, icon and sound, and forge changes only
	/// the sound. Any other area keeps what the base constructor set.
	/// </summary>
	public ItemActionEntryCraft(XUiController _controller, XUiC_RecipeCraftCount _recipeCraftCount)
		: base(_controller, "lblContextActionCraftFewer", "ui_game_symbol_craft", GamepadShortCut.DPadUp)
	{
		recipeCount = _recipeCraftCount;
		Recipe recipe = ((XUiC_RecipeEntry)base.ItemController).Recipe;
		if (recipe.craftingArea == "Campfirenew")
		{
			ActionName = Localization.Get("PanelCooking").ToUpper();
			IconName = "ui_game_symbol_fire";
			SoundName = "Misc/campfire";
		}
		else if (recipe.craftingArea == "forge")
		{
			SoundName = "Misc/forge";
		}
		else if (recipe.craftingArea == "hcworkbenchnew")
		{
			ActionName = Localization.Get("lblContextActionBigCraftFewer").ToUpper();
			IconName = "ui_game_symbol_valve";
			SoundName = "Misc/large_workbench";
		}
		else if (recipe.craftingArea == "workbench")
		{
			ActionName = Localization.Get("lblContextActionBigCraftFewer").ToUpper();
			IconName = "ui_game_symbol_hammer";
			SoundName = "Misc/small_workbench";
		}
	}

	/// <summary>
	/// Checks run in this order: recipe present, current workstation, recipe unlocked, station
	/// requirements, ingredients. The first failing check sets craftStatus, disables the action and
	/// stops, so only one reason is recorded.
	/// </summary>
	public override void RefreshEnabled()
	{
		base.Enabled = true;
		XUiC_RecipeEntry xUiC_RecipeEntry = (XUiC_RecipeEntry)base.ItemController;
		if (xUiC_RecipeEntry.Recipe == null)
		{
			craftStatus = CraftStatus.CraftingStationRequired;
			base.Enabled = false;
			return;
		}
		if (!xUiC_RecipeEntry.IsCurrentWorkstation)
		{
			craftStatus = CraftStatus.NotCurrentWorkstation;
			base.Enabled = false;
			return;
		}
		if (!XUiM_Recipes.GetRecipeIsUnlocked(base.ItemController.xui, ((XUiC_RecipeEntry)base.ItemController).Recipe))
		{
			craftStatus = CraftStatus.Locked;
			base.Enabled = false;
			return;
		}
		// Only the first crafting window group whose window is showing is checked; if none is
		// showing, the station check is skipped and the ingredients alone decide.
		XUiController[] childrenByType = base.ItemController.xui.GetChildrenByType<XUiC_CraftingWindowGroup>();
		XUiC_CraftingWindowGroup xUiC_CraftingWindowGroup = null;
		for (int i = 0; i < childrenByType.Length; i++)
		{
			if (childrenByType[i].WindowGroup != null && childrenByType[i].WindowGroup.isShowing)
			{
				xUiC_CraftingWindowGroup = (XUiC_CraftingWindowGroup)childrenByType[i];
				if (!xUiC_CraftingWindowGroup.CraftingRequirementsValid(((XUiC_RecipeEntry)base.ItemController).Recipe))
				{
					craftStatus = CraftStatus.CraftingStationRequired;
					msgCraft = xUiC_CraftingWindowGroup.CraftingRequirementsInvalidMessage(((XUiC_RecipeEntry)base.ItemController).Recipe);
					base.Enabled = false;
					return;
				}
				break;
			}
		}
		bool hasIngredients = xUiC_RecipeEntry.HasIngredients;
		if (!hasIngredients)
		{
			craftStatus = CraftStatus.InvalidIngredients;
			base.Enabled = false;
		}
	}

	public override void OnActivated()
	{
		Recipe recipe = ((XUiC_RecipeEntry)base.ItemController).Recipe;
		XUi xUi = base.ItemController.xui;
		bool flag = false;
		// The ingredients for recipeCount.Count crafts may be in the player inventory or in the
		// workstation input grid; either source is enough to continue, otherwise nothing happens.
		flag |= xUi.PlayerInventory.HasItems(recipe.ingredients.ToArray(), recipeCount.Count);
		// The grid is optional; a null result is handled by the checks below.
		XUiC_WorkstationInputGrid xUiC_WorkstationInputGrid = (XUiC_WorkstationInputGrid)recipeCount.WindowGroup.Controller.GetChildByType<XUiC_WorkstationInputGrid>();
		if (xUiC_WorkstationInputGrid != null)
		{
			flag |= xUiC_WorkstationInputGrid.HasItems(recipe.ingredients.ToArray(), recipeCount.Count);
		}
		if (!flag)
		{
			return;
		}
		// Without a showing crafting window group there is no queue, so the method returns before
		// marking anything dirty.
		XUiController[] childrenByType = xUi.GetChildrenByType<XUiC_CraftingWindowGroup>();
		XUiC_CraftingWindowGroup xUiC_CraftingWindowGroup = null;
		for (int i = 0; i < childrenByType.Length; i++)
		{
			if (childrenByType[i].WindowGroup != null && childrenByType[i].WindowGroup.isShowing)
			{
				xUiC_CraftingWindowGroup = (XUiC_CraftingWindowGroup)childrenByType[i];
				break;
			}
		}
		if (xUiC_CraftingWindowGroup == null)
		{
			return;
		}
		if (XUiM_Recipes.GetRecipeIsUnlocked(base.ItemController.xui, recipe))
		{
			EntityPlayerLocal directEntity = xUi.playerUI.entityPlayer;
			if (xUiC_CraftingWindowGroup.CraftingRequirementsValid(recipe))
			{
				ItemClass forId = ItemClass.GetForId(recipe.itemValueType);
				// A fresh recipe is queued instead of the shared one, so the craft time from
				// XUiM_Recipes and the concrete ingredient items apply only to this queued craft.
				Recipe recipe2 = new Recipe
				{
					itemValueType = recipe.itemValueType,
					count = recipe.count,
					craftingArea = recipe.craftingArea,
					craftExpGain = recipe.craftExpGain,
					craftingTime = XUiM_Recipes.GetRecipeCraftTime(xUi, recipe),
					craftingToolType = recipe.craftingToolType
				};
				ItemStack[] allItemStacks = xUi.PlayerInventory.GetAllItemStacks();
				for (int j = 0; j < recipe.ingredients.Count; j++)
				{
					// Each unit of a quality ingredient becomes its own entry with count 1, cloned
					// from the next matching inventory stack. A count of 3 takes three matching
					// stacks, and no matching stack adds nothing.
					if (!recipe.ingredients[j].itemValue.HasQuality)
					{
						recipe2.AddIngredient(recipe.ingredients[j].itemValue, recipe.ingredients[j].count);
						continue;
					}
					int count = recipe.ingredients[j].count;
					int l = 0;
					for (int k = 0; k < count; k++)
					{
						// l is shared by the k loop for this ingredient, so each unit searches on
						// from where the last match stopped.
						for (; l < allItemStacks.Length; l++)
						{
							ItemStack itemStack = allItemStacks[l];
							if (itemStack.itemValue.type == recipe.ingredients[j].itemValue.type)
							{
								recipe2.AddIngredient(itemStack.itemValue.Clone(), 1);
								// The break skips the for-loop increment, so l is advanced by
								// hand; without this the next unit would match the same stack
								// again.
								l++;
								break;
							}
						}
					}
				}
				// Ingredients are removed only after the queue accepts the recipe. They come from
				// the input grid when it holds them, otherwise from the inventory.
				if (!xUiC_CraftingWindowGroup.AddItemToQueue(recipe2, recipeCount.Count))
				{
					HandleCraftFailed();
				}
				else if (xUiC_WorkstationInputGrid != null && xUiC_WorkstationInputGrid.HasItems(recipe.ingredients.ToArray(), recipeCount.Count))
				{
					xUiC_WorkstationInputGrid.RemoveItems(recipe2.ingredients.ToArray(), recipeCount.Count);
				}
				else
				{
					xUi.PlayerInventory.RemoveItems(recipe2.ingredients.ToArray(), recipeCount.Count);
				}
			}
		}
		// This runs whenever a crafting window group was found, even when the recipe is locked or
		// its requirements fail, so counts and ingredient displays refresh.
		recipeCount.IsDirty = true;
		xUiC_CraftingWindowGroup.WindowGroup.Controller.SetAllChildrenDirty();
	}

	/// <summary>
	/// NotCurrentWorkstation and Success show no tooltip.
	/// </summary>
	public override void OnDisabledActivate()
	{
		EntityPlayerLocal directEntity = base.ItemController.xui.playerUI.entityPlayer;
		switch (craftStatus)
		{
		case CraftStatus.Locked:
			GameManager.ShowTooltip(directEntity, Localization.Get("xuiRecipeLocked"));
			break;
		case CraftStatus.InvalidIngredients:
			GameManager.ShowTooltip(directEntity, Localization.Get("xuiRecipeIngredientsInvalid"));
			break;
		case CraftStatus.CraftingStationRequired:
			GameManager.ShowTooltip(directEntity, msgCraft);
			break;
		}
	}

	/// <summary>
	/// Called when the queue rejects the recipe; no ingredients have been removed at that point.
	/// </summary>
	private void HandleCraftFailed()
	{
		EntityPlayerLocal directEntity = base.ItemController.xui.playerUI.entityPlayer;
		GameManager.ShowTooltip(directEntity, Localization.Get("xuiWorkstationCraftManyFailed"));
		Audio.Manager.PlayInsidePlayerHead("ui_denied");
	}
}
