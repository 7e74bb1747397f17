using System.Collections.Generic;

/// <summary>
/// How to craft count of an item: its ingredients, and the workstation and tool it needs.
/// </summary>
public class Recipe
{
    /// <summary>The id of the item crafted.</summary>
    public int itemValueType;

    public int count = 1;

    public bool scrapable;

    public string tooltip;

    /// <summary>The id of the tool needed; 0 for none.</summary>
    public int craftingToolType;

    /// <summary>The workstation needed; null or "" for none.</summary>
    public string craftingArea;

    public List<ItemStack> ingredients = new List<ItemStack>();

    /// <summary>Seconds the craft takes.</summary>
    public float craftingTime = 1f;

    /// <summary>Crafting skill experience the craft gives.</summary>
    public int craftExpGain;

    /// <summary>The ingredients count by the weight of their forge material (a forge's recipes).</summary>
    public bool materialBasedRecipe;

    /// <summary>Any material of the forge's category serves as one more ingredient.</summary>
    public bool wildcardForgeCategory;

    public string GetName()
    {
        return ItemClass.GetForId(this.itemValueType).GetItemName();
    }

    /// <summary>
    /// Takes the ingredients of _multiplier crafts out of the stacks when they hold all of them; the
    /// number of crafts taken, 0 when something is missing (then nothing is taken).
    /// </summary>
    public int RemoveRecipeFromItemStack(ItemStack[] _stacks, int _multiplier)
    {
        foreach (ItemStack ingredient in this.ingredients)
        {
            int have = 0;
            foreach (ItemStack stack in _stacks)
            {
                if (!stack.IsEmpty() && stack.itemValue.type == ingredient.itemValue.type)
                {
                    have += stack.count;
                }
            }
            if (have < ingredient.count * _multiplier)
            {
                return 0;
            }
        }
        foreach (ItemStack ingredient in this.ingredients)
        {
            int left = ingredient.count * _multiplier;
            for (int i = 0; i < _stacks.Length && left > 0; i++)
            {
                if (!_stacks[i].IsEmpty() && _stacks[i].itemValue.type == ingredient.itemValue.type)
                {
                    int taken = System.Math.Min(left, _stacks[i].count);
                    _stacks[i].count -= taken;
                    left -= taken;
                    if (_stacks[i].count == 0)
                    {
                        _stacks[i].Clear();
                    }
                }
            }
        }
        return _multiplier;
    }

    public string GetIcon()
    {
        return ItemClass.GetForId(this.itemValueType).GetIconName();
    }

    public void AddIngredient(ItemValue _itemValue, int _count)
    {
        this.ingredients.Add(new ItemStack(_itemValue, _count));
    }
}
