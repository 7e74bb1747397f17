/*
 * Shows the details of one InGameService in an info window, and hands the screen to the HUD info
 * window when there is no service. SetInfo is the entry point. A service makes this window
 * visible, builds the stats text and the item actions, then refreshes bindings; null shows the
 * linked HUD window instead. GetBindingValue feeds the name, icon, price, description and stats to
 * the layout, using empty strings while no service is set. The current service stays set until
 * OnClose clears it, and each visibility change in between is forwarded to that service's handler.
 */
using System;
using UnityEngine;

public class XUiC_ServiceInfoWindow : XUiC_InfoWindow
{
	private InGameService currentService;

	private XUiController IconControl;

	private XUiController NameControl;

	private XUiController PriceControl;

	private XUiController QualityControl;

	private XUiController DescriptionControl;

	private XUiC_ItemActionList itemActionList;

	private XUiC_InfoWindow linkedInfoWindow;

	private string stats = string.Empty;

	private Color32 perkTextColor = new Color32(222, 206, 163, 255);

	public XUiC_ServiceInfoWindow()
	{
	}

	public override void Init()
	{
		base.Init();
		IconControl = this.GetChildById("icon");
		NameControl = this.GetChildById("name");
		PriceControl = this.GetChildById("price");
		QualityControl = this.GetChildById("quality");
		DescriptionControl = this.GetChildById("description");
		itemActionList = (XUiC_ItemActionList)this.GetChildById("itemActions");
	}

	public override void Deselect()
	{
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (!this.IsDirty)
		{
			return;
		}
		if (this.ViewComponent.IsVisible)
		{
			if (this.linkedInfoWindow == null)
			{
				// The HUD info window is looked up lazily inside the windowpaging group; SetInfo
				// and OnOpen repeat the same lookup, so whichever runs first caches it.
				this.linkedInfoWindow = (XUiC_InfoWindow)base.xui.FindWindowGroupByName("windowpaging").GetChildById("windowHUD");
			}
			// The dirty flag is cleared only while visible, so a hidden dirty window keeps coming
			// back here each frame until it is shown.
			this.IsDirty = false;
		}
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		Color32 value2;
		switch (binding.FieldName)
		{
		case "name":
			value = (this.currentService == null) ? string.Empty : this.currentService.Name;
			return true;
		case "icon":
			value = (this.currentService == null) ? string.Empty : this.currentService.Icon;
			return true;
		case "price":
			value = (this.currentService == null) ? string.Empty : this.currentService.Price.ToString();
			return true;
		case "qualityname":
			value = Localization.Get("xuiInGameServiceName", string.Empty);
			return true;
		case "qualitycolor":
			// Always white; Color.white converts to Color32 as 255 per channel, so the binding
			// reads 255,255,255,255.
			value2 = Color.white;
			value = string.Format("{0},{1},{2},{3}", new object[]
			{
				value2.r,
				value2.g,
				value2.b,
				value2.a
			});
			return true;
		case "description":
			value = ((this.currentService == null) ? string.Empty : this.currentService.Description);
			return true;
		case "servicesubicon":
			value = ((this.currentService == null) ? string.Empty : this.currentService.Icon);
			return true;
		case "stats":
			value = ((this.currentService == null) ? string.Empty : this.stats);
			return true;
		}
		return false;
	}

	public void SetInfo(InGameService _service, XUiController controller)
	{
		this.currentService = _service;
		if (this.currentService == null)
		{
			if (this.linkedInfoWindow == null)
			{
				this.linkedInfoWindow = (XUiC_InfoWindow)base.xui.FindWindowGroupByName("windowpaging").GetChildById("windowHUD");
			}
			this.linkedInfoWindow.ViewComponent.IsVisible = true;
		}
		else
		{
			this.ViewComponent.IsVisible = true;
			// Without the icon child the window is shown, but stats, actions and bindings are left
			// as they were.
			if (this.IconControl == null)
			{
				return;
			}
			string hex = Utils.ColorToHex(this.perkTextColor);
			// Each bob placeholder in the stats text becomes the hex form of perkTextColor.
			this.stats = XUiM_InGameService.GetServiceStats(base.xui, this.currentService).Replace("bob", hex);
			this.itemActionList.SetServiceActionList(this.currentService, controller);
			this.RefreshBindings(false);
		}
	}

	public override void OnVisibilityChanged(bool _isVisible)
	{
		base.OnVisibilityChanged(_isVisible);
		if (this.currentService != null)
		{
			// Any service passed to SetInfo needs VisibleChangedHandler set, since it is invoked
			// directly on every show and hide.
			this.currentService.VisibleChangedHandler(_isVisible);
		}
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (this.currentService == null)
		{
			if (this.linkedInfoWindow == null)
			{
				this.linkedInfoWindow = (XUiC_InfoWindow)base.xui.FindWindowGroupByName("windowpaging").GetChildById("windowHUD");
			}
			this.linkedInfoWindow.ViewComponent.IsVisible = true;
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		this.currentService = null;
	}
}
