/*
 * Drives one row of the popup menu. Its ItemEntry setter binds the text, icon and color, measures
 * the printed text and reports the width to xui.currentPopupMenu, which later calls SetWidth on
 * every row. Hovering swaps the icon and sets the menu's IsOver flag. Pressing runs the entry's
 * handler if the entry is enabled, then clears the menu.
 */
using Audio;
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiC_PopupMenuItem : XUiController
{
	private MenuItemEntry itemEntry;
	private bool hasHover;
	private XUiV_Label textLabel;
	private XUiV_Sprite iconSprite;
	private BoxCollider areaCollider;
	protected Color32 disabledFontColor = Color.gray;
	protected Color32 defaultFontColor = Color.white;
	private static Dictionary<string, int> fieldMap;
	private static Dictionary<string, int> attributeMap;

	public MenuItemEntry ItemEntry
	{
		get
		{
			return this.itemEntry;
		}
		set
		{
			// RefreshBindings pulls values through GetBindingValue. The label text is copied into
			// the UILabel so that printedSize reflects it before the width is reported. The icon
			// is then reset to its unhovered look.
			this.itemEntry = value;
			this.RefreshBindings(false);
			this.textLabel.Label.text = this.textLabel.Text;
			this.xui.currentPopupMenu.UpdateMenuWidth((int)this.textLabel.Label.printedSize.x);
			this.textLabel.Size = new Vector2i((int)this.textLabel.Label.printedSize.x, this.textLabel.Label.height);
			this.textLabel.Position = new Vector2i(50, -8);
			this.textLabel.ForcePositionUpdate = true;
			this.iconSprite.SpriteName = "ui_game_symbol_x";
			this.iconSprite.Color = new Color32(64, 64, 64, 255);
		}
	}

	public override void Init()
	{
		base.Init();
		this.OnPress += new XUiEvent_OnPressEventHandler(this.Item_OnPress);
		this.OnHover += new XUiEvent_OnHoverEventHandler(this.Item_OnHover);
		this.textLabel = (XUiV_Label)base.GetChildById("textLabel").ViewComponent;
		this.textLabel.Overflow = UILabel.Overflow.ResizeFreely;
		this.iconSprite = (XUiV_Sprite)base.GetChildById("icon").ViewComponent;
		this.areaCollider = viewComponent.UiTransform.GetComponent<BoxCollider>();
	}

	/// <summary>
	/// Every row writes the shared IsOver flag, so leaving any row sets it to false until another
	/// row reports hover.
	/// </summary>
	private void Item_OnHover(XUiController _sender, OnHoverEventArgs _e)
	{
		if (this.iconSprite != null)
		{
			if (_e.IsOver)
			{
				this.iconSprite.SpriteName = "ui_game_symbol_check";
				this.iconSprite.Color = Color.white;
				Manager.PlayInsidePlayerHead("open", 0u);
			}
			else
			{
				this.iconSprite.SpriteName = "ui_game_symbol_x";
				this.iconSprite.Color = new Color32(64, 64, 64, 255);
			}
		}
		this.xui.currentPopupMenu.IsOver = _e.IsOver;
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		if (binding.FieldName == null)
		{
			return false;
		}
		// The map is built once, on first use, and is shared by all rows. Unknown field names
		// return false.
		if (XUiC_PopupMenuItem.fieldMap == null)
		{
			XUiC_PopupMenuItem.fieldMap = new Dictionary<string, int>(3);
			XUiC_PopupMenuItem.fieldMap.Add("icon", 0);
			XUiC_PopupMenuItem.fieldMap.Add("text", 1);
			XUiC_PopupMenuItem.fieldMap.Add("style", 2);
		}
		int num;
		if (XUiC_PopupMenuItem.fieldMap.TryGetValue(binding.FieldName, out num))
		{
			switch (num)
			{
			case 0:
				value = ((this.ItemEntry == null) ? string.Empty : this.ItemEntry.IconName);
				return true;
			case 1:
				value = ((this.ItemEntry == null) ? string.Empty : this.ItemEntry.Text);
				return true;
			case 2:
				value = "forcered";
				if (this.ItemEntry != null)
				{
					Color32 color = (!this.ItemEntry.IsEnabled) ? this.disabledFontColor : this.defaultFontColor;
					// An entry yields an RRGGBBAA color tag chosen by IsEnabled; for the default
					// white the value is [FFFFFFFF].
					value = string.Format("[{0:X2}{1:X2}{2:X2}{3:X2}]", new object[]
					{
						color.r,
						color.g,
						color.b,
						color.a
					});
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Rows without an entry ignore presses. A disabled entry still closes the menu, but its
	/// handler is not run.
	/// </summary>
	private void Item_OnPress(XUiController _sender, EventArgs _e)
	{
		if (this.ItemEntry != null)
		{
			if (this.ItemEntry != null && this.ItemEntry.IsEnabled)
			{
				this.ItemEntry.HandleItemClicked();
			}
			this.xui.currentPopupMenu.ClearItems();
		}
	}

	/// <summary>
	/// The collider takes the full width and is centered at half of it, so it spans from zero to
	/// the width; for a width of 180 the center is 90. Nothing changes when the icon is missing.
	/// </summary>
	public void SetWidth(int width)
	{
		if (this.iconSprite != null)
		{
			this.iconSprite.Size = new Vector2i(width, this.iconSprite.Size.y);
			if (this.areaCollider != null)
			{
				this.areaCollider.size = new Vector3((float)width, this.areaCollider.size.y, this.areaCollider.size.z);
				this.areaCollider.center = new Vector3((float)(width / 2), this.areaCollider.center.y, this.areaCollider.center.z);
			}
		}
	}

	/// <summary>
	/// Base attributes take precedence. The color and disabled_color attributes set the font colors
	/// that the style binding turns into a tag.
	/// </summary>
	public override bool ParseAttribute(string name, string value, XUiController _parent)
	{
		bool flag = base.ParseAttribute(name, value, _parent);
		if (flag)
		{
			return true;
		}
		if (name == null)
		{
			return false;
		}
		if (XUiC_PopupMenuItem.attributeMap == null)
		{
			XUiC_PopupMenuItem.attributeMap = new Dictionary<string, int>(2);
			XUiC_PopupMenuItem.attributeMap.Add("color", 0);
			XUiC_PopupMenuItem.attributeMap.Add("disabled_color", 1);
		}
		int num;
		if (XUiC_PopupMenuItem.attributeMap.TryGetValue(name, out num))
		{
			switch (num)
			{
			case 0:
				this.defaultFontColor = Utils.ParseColor32(value);
				return true;
			case 1:
				this.disabledFontColor = Utils.ParseColor32(value);
				return true;
			}
		}
		return false;
	}
}
