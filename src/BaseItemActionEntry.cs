/// <summary>
/// One action the action list offers for an item, recipe, trader item, skill or service: its name,
/// icon and sounds, and whether it is enabled. Pressing its entry runs OnActivated, or
/// OnDisabledActivate (which says why not) while it is disabled; a timed action ends in
/// OnTimerCompleted.
/// </summary>
public abstract class BaseItemActionEntry
{
	public enum GamepadShortCut
	{
		None,
		DPadUp,
		DPadDown,
		DPadLeft,
		DPadRight
	}

	protected XUiController controller;

	public string ActionName;

	public string IconName;

	public string SoundName;

	public string DisabledSound;

	public bool Enabled = true;

	/// <summary>The list entry that shows this action.</summary>
	public XUiC_ItemActionEntry ParentItem;

	public XUiC_ItemActionList ParentActionList;

	protected BaseItemActionEntry(XUiController _controller, string _actionName, string _iconName, BaseItemActionEntry.GamepadShortCut _shortCut, string _soundName = "crafting/craft_click_craft", string _disabledSound = "ui_denied")
	{
		this.controller = _controller;
		this.ActionName = Localization.Get(_actionName, string.Empty);
		this.IconName = _iconName;
		this.SoundName = _soundName;
		this.DisabledSound = _disabledSound;
	}

	/// <summary>The controller of the item (stack, recipe, trader item, skill or service) the action is for.</summary>
	public XUiController ItemController
	{
		get
		{
			return this.controller;
		}
	}

	public abstract void OnActivated();

	public virtual void OnDisabledActivate()
	{
	}

	public virtual void RefreshEnabled()
	{
	}

	public virtual void OnTimerCompleted()
	{
	}
}
