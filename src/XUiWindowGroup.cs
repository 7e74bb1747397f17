/// <summary>
/// A set of windows that open and close together: the window manager opens it by its id, and its
/// controller holds the windows' controllers.
/// </summary>
public class XUiWindowGroup : GUIWindow
{
	public XUiController Controller;

	/// <summary>Whether the group's windows are laid out side by side and centred (XUi.RecenterWindowGroup).</summary>
	public bool UseStackPanelAlignment;

	public XUiWindowGroup(string _id) : base(_id)
	{
	}

	public string ID
	{
		get
		{
			return this.Id;
		}
	}

	/// <summary>Shows the windows and opens their controllers; the opening counts for the player's quests.</summary>
	public override void OnOpen()
	{
		base.OnOpen();
		foreach (XUiController window in this.Controller.Children)
		{
			window.ViewComponent.IsVisible = true;
		}
		this.Controller.OnOpen();
		if (this.Controller.OpenBackpackOnOpen() && this.windowManager != null)
		{
			this.windowManager.Open("backpack", false, false, false);
		}
		QuestEventManager.Current.OpenedWindow(this.Id);
	}

	public override void OnClose()
	{
		base.OnClose();
		this.Controller.OnClose();
		foreach (XUiController window in this.Controller.Children)
		{
			window.ViewComponent.IsVisible = false;
		}
	}
}
