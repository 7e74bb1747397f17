using System.Collections.Generic;
using System.Linq;

/// <summary>Orders stacks as the sort button does: by item name, fuller stacks first, empty slots last.</summary>
public static class StackSortUtil
{
	public static ItemStack[] SortStacks(ItemStack[] _stacks)
	{
		List<ItemStack> full = _stacks.Where(_s => !_s.IsEmpty()).OrderBy(_s => _s.itemValue.ItemClass.GetItemName(), System.StringComparer.Ordinal).ThenByDescending(_s => _s.count).ToList();
		while (full.Count < _stacks.Length)
		{
			full.Add(ItemStack.Empty.Clone());
		}
		return full.ToArray();
	}
}
