using System.Collections.Generic;

/// <summary>
/// The controller button hints at the bottom of the screen, in groups by what the pointer is over;
/// a group shows while it is enabled. The window's callout rows show the hints that show; the
/// window becomes the UI's callout window as it is built.
/// </summary>
public class XUiC_GamepadCalloutWindow : XUiController
{
	public const string ID = "calloutWindow";

	public enum CalloutType
	{
		Menu,
		MenuHoverItem,
		MenuHoverAir,
		MenuPaging,
		MenuCategory,
		MenuLoot
	}

	/// <summary>A button and the action it does.</summary>
	public struct Callout
	{
		public GUI_2.UIUtils.ButtonIcon Icon;

		public string Action;
	}

	private readonly Dictionary<XUiC_GamepadCalloutWindow.CalloutType, List<XUiC_GamepadCalloutWindow.Callout>> callouts = new Dictionary<XUiC_GamepadCalloutWindow.CalloutType, List<XUiC_GamepadCalloutWindow.Callout>>();

	private readonly HashSet<XUiC_GamepadCalloutWindow.CalloutType> enabled = new HashSet<XUiC_GamepadCalloutWindow.CalloutType>();

	public override void Init()
	{
		base.Init();
		this.xui.calloutWindow = this;
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		List<XUiC_GamepadCalloutWindow.Callout> shown = this.GetShownCallouts();
		XUiC_GamepadCallout[] rows = this.GetChildrenByType<XUiC_GamepadCallout>();
		for (int i = 0; i < rows.Length; i++)
		{
			rows[i].ViewComponent.IsVisible = i < shown.Count;
			if (i < shown.Count)
			{
				rows[i].SetupCallout(shown[i].Icon, shown[i].Action);
			}
		}
	}

	public void AddCallout(GUI_2.UIUtils.ButtonIcon _icon, string _action, XUiC_GamepadCalloutWindow.CalloutType _type)
	{
		if (!this.callouts.ContainsKey(_type))
		{
			this.callouts[_type] = new List<XUiC_GamepadCalloutWindow.Callout>();
		}
		this.callouts[_type].Add(new XUiC_GamepadCalloutWindow.Callout
		{
			Icon = _icon,
			Action = Localization.Get(_action, string.Empty)
		});
	}

	public void ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType _type)
	{
		this.callouts.Remove(_type);
	}

	public void EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType _type, float _delay)
	{
		this.enabled.Add(_type);
	}

	public void SetCalloutsEnabled(XUiC_GamepadCalloutWindow.CalloutType _type, bool _enabled)
	{
		if (_enabled)
		{
			this.EnableCallouts(_type, 0f);
		}
		else
		{
			this.DisableCallouts(_type);
		}
	}

	public void DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType _type)
	{
		this.enabled.Remove(_type);
	}

	/// <summary>The hints that show now: those of the enabled groups.</summary>
	public List<XUiC_GamepadCalloutWindow.Callout> GetShownCallouts()
	{
		List<XUiC_GamepadCalloutWindow.Callout> shown = new List<XUiC_GamepadCalloutWindow.Callout>();
		foreach (XUiC_GamepadCalloutWindow.CalloutType type in this.enabled)
		{
			if (this.callouts.ContainsKey(type))
			{
				shown.AddRange(this.callouts[type]);
			}
		}
		return shown;
	}
}
