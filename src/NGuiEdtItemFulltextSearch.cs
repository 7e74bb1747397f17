/*
 * Filters the creative menu's blocks and items by the input's text on every change, shows the
 * matches in the grid and clears the group list's selection. The checkbox beside the input is
 * passed to both lookups. The full list is rebuilt on each change when the grid script exists, and
 * dropped when the world becomes null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NGuiEdtItemFulltextSearch : MonoBehaviour
{
	protected void Awake()
	{
		if (this.invGridCreativeMenu)
		{
			this.invGridCreativeMenuScript = this.invGridCreativeMenu.GetComponent<NGuiInvGridCreativeMenu>();
		}
		if (this.lstGroups)
		{
			this.lstGroupsScript = this.lstGroups.GetComponent<NGuiList>();
		}
		this.uiInput = base.transform.GetComponent<UIInput>();
		// The parent must have a child named "checkbox", or Awake throws.
		this.checkBox = base.transform.parent.Find("checkbox").GetComponent<UICheckbox>();
		EventDelegate.Add(this.uiInput.onChange, new EventDelegate.Callback(this.OnInput));
		// OnDestroy removes this handler, checking first that the game manager still exists.
		GameManager.Instance.OnWorldChanged += new GameManager.OnWorldChangedEvent(this.HandleWorldChanged);
	}

	private void HandleWorldChanged(World _world)
	{
		if (_world == null)
		{
			this.allItems = null;
		}
	}

	private void OnDestroy()
	{
		if (GameManager.Instance != null)
		{
			GameManager.Instance.OnWorldChanged -= new GameManager.OnWorldChangedEvent(this.HandleWorldChanged);
		}
	}

	public void OnInput()
	{
		if (this.invGridCreativeMenuScript)
		{
			ItemStack[] allBlocks = this.invGridCreativeMenuScript.GetAllBlocks(this.checkBox.isChecked);
			ItemStack[] allItemStacks = this.invGridCreativeMenuScript.GetAllItems(this.checkBox.isChecked);
			this.allItems = new List<ItemStack>();
			this.allItems.AddRange(allBlocks);
			this.allItems.AddRange(allItemStacks);
		}
		// Without the creative menu's grid there is no list to search.
		if (this.allItems == null)
		{
			return;
		}
		// Matching ignores case: the query "Wood" becomes "wood" and matches an item named
		// "woodPlank". An empty query matches every item, since every string contains the empty
		// string.
		string value = this.uiInput.value.ToLower();
		List<ItemStack> list = new List<ItemStack>();
		int i = 0;
		while (i < this.allItems.Count)
		{
			ItemStack itemStack = this.allItems[i];
			string text = ItemClass.GetForId(itemStack.itemValue.type).GetItemName();
			// With no localization the raw name is used twice; the line after this lower-cases it
			// for the check.
			string text2 = (!Localization.Exists(text)) ? text : Localization.Get(text, string.Empty).ToLower();
			if (text.ToLower().Contains(value) || text2.Contains(value))
			{
				list.Add(itemStack);
			}
			i++;
		}
		if (this.invGridCreativeMenuScript)
		{
			this.invGridCreativeMenuScript.SetContent(list.ToArray(), true);
		}
		if (this.lstGroupsScript)
		{
			this.lstGroupsScript.UnSelectAll();
		}
	}

	public Transform lstGroups;

	public Transform invGridCreativeMenu;

	private NGuiInvGridCreativeMenu invGridCreativeMenuScript;

	private NGuiList lstGroupsScript;

	private UIInput uiInput;

	private List<ItemStack> allItems;

	private UICheckbox checkBox;
}
