/*
 * Holds one category button for a category list. Setting the name, display name or sprite marks
 * the entry dirty, and the next Update pushes the bindings, forcing a refresh only when dirty.
 * Pressing the button makes this entry the list's current category and notifies the list, but only
 * if a sprite is set. The bindings expose the sprite and the upper-cased display name.
 */
using System.Collections.Generic;
using UnityEngine;

public class XUiC_CategoryEntry : XUiController
{
	private bool bSelected;

	private bool bIsDirty;

	private XUiV_Button icoCategoryButton;

	private string categoryName = string.Empty;

	private string categoryDisplayName = string.Empty;

	private string spriteName = string.Empty;

	private XUiC_CategoryList categoryList;

	/// <summary>
	/// Built on the first GetBindingValue call and shared by all entries. It maps binding field
	/// names to cases in the switch.
	/// </summary>
	private static Dictionary<string, int> bindingIndexByName;

	public XUiV_Button icoCategory
	{
		get
		{
			return this.icoCategoryButton;
		}
		private set
		{
			this.icoCategoryButton = value;
		}
	}

	public XUiC_CategoryList CategoryList
	{
		get
		{
			return this.categoryList;
		}
		set
		{
			this.categoryList = value;
		}
	}

	public string CategoryName
	{
		get
		{
			return this.categoryName;
		}
		set
		{
			this.categoryName = value;
			this.bIsDirty = true;
		}
	}

	public string CategoryDisplayName
	{
		get
		{
			return this.categoryDisplayName;
		}
		set
		{
			this.categoryDisplayName = value;
			this.bIsDirty = true;
		}
	}

	public string SpriteName
	{
		get
		{
			return this.spriteName;
		}
		set
		{
			this.spriteName = value;
			this.bIsDirty = true;
		}
	}

	public bool Selected
	{
		get
		{
			return this.bSelected;
		}
		set
		{
			this.bSelected = value;
			// Needs Init to have run first, since icoCategory is only assigned there.
			this.icoCategory.Selected = this.bSelected;
		}
	}

	public override void Init()
	{
		base.Init();
		this.icoCategory = (XUiV_Button)base.GetChildById("icoCategory").ViewComponent;
		// Makes the first Update refresh the bindings.
		this.bIsDirty = true;
		this.icoCategory.Controller.OnPress += this.icoCategory_OnPress;
	}

	private void icoCategory_OnPress(XUiController _sender, System.EventArgs _e)
	{
		// An entry with an empty sprite ignores presses, so it never becomes the current category.
		if (this.spriteName != string.Empty)
		{
			this.CategoryList.CurrentCategory = this;
			this.CategoryList.OnCategoryClicked();
		}
	}

	public override void Update(float _dt)
	{
		// Passes the dirty flag, then clears it, so all changes made since the last frame are
		// pushed together once.
		this.RefreshBindings(this.bIsDirty);
		this.bIsDirty = false;
		base.Update(_dt);
	}

	public void Refresh()
	{
		this.bIsDirty = true;
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		string key = binding.FieldName;
		if (key != null)
		{
			Dictionary<string, int> dictionary;
			if (XUiC_CategoryEntry.bindingIndexByName == null)
			{
				dictionary = new Dictionary<string, int>(2);
				dictionary.Add("sprite", 0);
				dictionary.Add("name", 1);
				XUiC_CategoryEntry.bindingIndexByName = dictionary;
			}
			int num;
			if (XUiC_CategoryEntry.bindingIndexByName.TryGetValue(key, out num))
			{
				switch (num)
				{
				case 0:
					value = this.spriteName;
					return true;
				case 1:
					// A display name of "Tools" is shown as "TOOLS". An unknown field falls
					// through and returns false, leaving value unchanged.
					value = this.categoryDisplayName.ToUpper();
					return true;
				}
			}
		}
		return false;
	}
}
