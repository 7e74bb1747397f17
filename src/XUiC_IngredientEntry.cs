/*
 * Shows one recipe ingredient row: its name, icon, tint, the amount the player has and the amount
 * needed for the chosen craft count. The parent ingredient list sets Ingredient, which reads the
 * recipe's material-based flag from that parent, caches the item's forge category and marks the
 * row dirty. Init finds the sprite and label children and subscribes to the window's craft-count
 * control, so count changes also mark the row dirty. Update then refreshes the bindings once per
 * change, and GetBindingValue supplies each field's text.
 */
using UnityEngine;

public class XUiC_IngredientEntry : XUiController
{
	private ItemStack ingredient;

	private bool isDirty;

	private bool materialBased;

	private XUiV_Sprite icon;

	private XUiV_Label countLabel;

	private XUiV_Label storedCountLabel;

	private XUiV_Label needCountLabel;

	private XUiC_RecipeCraftCount craftCountControl;

	private Recipe recipe;

	private string materialName = string.Empty;

	public Recipe Recipe
	{
		get
		{
			return recipe;
		}
		set
		{
			recipe = value;
		}
	}

	public ItemStack Ingredient
	{
		get
		{
			return ingredient;
		}
		set
		{
			ingredient = value;
			// A null ingredient skips this block but still marks the row dirty, so every binding
			// clears to empty text.
			if (ingredient != null)
			{
				// This cast requires the parent to be an XUiC_IngredientList with a recipe set;
				// the flag then picks material weights instead of item counts.
				materialBased = ((XUiC_IngredientList)parent).Recipe.materialBasedRecipe;
				ItemClass forId = ItemClass.GetForId(ingredient.itemValue.type);
				if (forId != null)
				{
					materialName = forId.MadeOfMaterial.ForgeCategory;
					// A null forge category becomes empty, so the localization key built later is
					// always a valid string.
					if (materialName == null)
					{
						materialName = string.Empty;
					}
				}
			}
			isDirty = true;
		}
	}

	public override void Init()
	{
		base.Init();
		XUiController childById = GetChildById("ingredientIcon");
		if (childById != null)
		{
			icon = (childById.ViewComponent as XUiV_Sprite);
		}
		childById = GetChildById("ingredientCount");
		if (childById != null)
		{
			countLabel = (childById.ViewComponent as XUiV_Label);
		}
		childById = GetChildById("itemControls-storedItemCount");
		if (childById != null)
		{
			storedCountLabel = (childById.ViewComponent as XUiV_Label);
		}
		childById = GetChildById("itemControls-needItemCount");
		if (childById != null)
		{
			needCountLabel = (childById.ViewComponent as XUiV_Label);
		}
		// The needed count is the ingredient count times this control's Count, so a changed count
		// must re-render the row.
		craftCountControl = windowGroup.Controller.GetChildByType<XUiC_RecipeCraftCount>();
		craftCountControl.OnCountChanged += HandleOnCraftCountChanged;
		isDirty = false;
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		bool flag = ingredient != null;
		string bindingName = binding.FieldName;
		switch (bindingName)
		{
		case "ingredientname":
		{
			string b = string.Empty;
			// For material-based recipes the name is the forge category with its first letter
			// uppercased, replaced by the localized text when a matching "forgecategory" key
			// exists.
			if (flag && materialBased)
			{
				b = XUi.UppercaseFirst(materialName);
				if (Localization.dictionary.ContainsKey("forgecategory" + materialName))
				{
					b = Localization.Get("forgecategory" + materialName, string.Empty);
				}
			}
			value = ((!flag) ? string.Empty : (materialBased ? b : Localization.Get(ItemClass.GetForId(ingredient.itemValue.type).GetItemName(), string.Empty)));
			return true;
		}
		case "ingredienticonname":
			value = ((!flag) ? string.Empty : ingredient.itemValue.ItemClass.GetIconName());
			return true;
		case "ingredienticoncolor":
		{
			// White is used when there is no ingredient or item class; the result is formatted as
			// "r,g,b,a" byte values.
			Color32 color = Color.white;
			if (flag)
			{
				ItemClass itemClass = ingredient.itemValue.ItemClass;
				if (itemClass != null)
				{
					color = itemClass.GetIconTint();
				}
			}
			value = $"{color.r},{color.g},{color.b},{color.a}";
			return true;
		}
		case "itemcontrols-storeditemcount":
		{
			// The stored amount comes from the material input grid's weight for the material when
			// that grid exists, else from the workstation input grid's item count, else from the
			// player's inventory.
			XUiC_WorkstationMaterialInputGrid xUiC_WorkstationMaterialInputGrid = windowGroup.Controller.GetChildByType<XUiC_WorkstationMaterialInputGrid>();
			if (xUiC_WorkstationMaterialInputGrid != null)
			{
				value = ((!materialBased) ? ((!flag) ? string.Empty : xui.PlayerInventory.GetItemCount(ingredient.itemValue).ToString((!materialBased) ? string.Empty : "n0")) : ((!flag) ? string.Empty : xUiC_WorkstationMaterialInputGrid.GetWeight(materialName).ToString("n0")));
			}
			else
			{
				XUiC_WorkstationInputGrid xUiC_WorkstationInputGrid = windowGroup.Controller.GetChildByType<XUiC_WorkstationInputGrid>();
				value = ((xUiC_WorkstationInputGrid == null) ? ((!flag) ? string.Empty : xui.PlayerInventory.GetItemCount(ingredient.itemValue).ToString((!materialBased) ? string.Empty : "n0")) : ((!flag) ? string.Empty : xUiC_WorkstationInputGrid.GetItemCount(ingredient.itemValue).ToString()));
			}
			return true;
		}
		case "itemcontrols-needitemcount":
			// For example, 3 per craft with a craft count of 4 shows 12; material-based recipes
			// format it with "n0" group separators.
			value = ((!flag) ? string.Empty : (ingredient.count * craftCountControl.Count).ToString((!materialBased) ? string.Empty : "n0"));
			return true;
		default:
			return false;
		}
	}

	private void HandleOnCraftCountChanged(XUiController _sender, OnCountChangedEventArgs _e)
	{
		isDirty = true;
	}

	public override void Update(float _dt)
	{
		if (isDirty)
		{
			RefreshBindings(false);
			// The row is made visible on every refresh, even when it has no ingredient.
			ViewComponent.IsVisible = true;
			isDirty = false;
		}
		base.Update(_dt);
	}
}
