using System.Collections.Generic;

/// <summary>
/// A crafting window group: the workstation it serves ("" for the player's own crafting) and its
/// queue of recipes, each made as many times as it was queued for. The first craft counts down while
/// the window is open; a finished craft goes to the player's items and counts for the player's quests.
/// </summary>
public class XUiC_CraftingWindowGroup : XUiController
{
	public const int QueueLength = 4;

	public string Workstation = string.Empty;

	public readonly List<Recipe> Queue = new List<Recipe>();

	/// <summary>How many crafts of each queued recipe are still to make.</summary>
	private readonly List<int> counts = new List<int>();

	private float craftTimeLeft;

	public bool CraftingRequirementsValid(Recipe _recipe)
	{
		return string.IsNullOrEmpty(_recipe.craftingArea) || _recipe.craftingArea == this.Workstation;
	}

	public string CraftingRequirementsInvalidMessage(Recipe _recipe)
	{
		return string.Format(Localization.Get("xuiWorkstationRequired", string.Empty), _recipe.craftingArea);
	}

	/// <summary>Queues the recipe to be made that many times; false when the queue is full.</summary>
	public bool AddItemToQueue(Recipe _recipe, int _count)
	{
		if (this.Queue.Count >= XUiC_CraftingWindowGroup.QueueLength)
		{
			return false;
		}
		if (this.Queue.Count == 0)
		{
			this.craftTimeLeft = _recipe.craftingTime;
		}
		this.Queue.Add(_recipe);
		this.counts.Add(_count);
		return true;
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (this.Queue.Count == 0)
		{
			return;
		}
		this.craftTimeLeft -= _dt;
		if (this.craftTimeLeft > 0f)
		{
			return;
		}
		Recipe recipe = this.Queue[0];
		if (--this.counts[0] <= 0)
		{
			this.Queue.RemoveAt(0);
			this.counts.RemoveAt(0);
		}
		ItemStack crafted = new ItemStack(new ItemValue(recipe.itemValueType), recipe.count);
		QuestEventManager.Current.CraftedItem(crafted.Clone());
		this.xui.playerUI.entityPlayer.totalItemsCrafted += crafted.count;
		if (!this.xui.PlayerInventory.AddItem(crafted))
		{
			this.xui.PlayerInventory.DropItem(crafted);
		}
		if (this.Queue.Count > 0)
		{
			this.craftTimeLeft = this.Queue[0].craftingTime;
		}
	}
}
