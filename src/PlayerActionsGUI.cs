using InControl;

/// <summary>A player's actions in the menus: submit, taking half a stack, the right stick, paging, cancel.</summary>
public class PlayerActionsGUI : PlayerActionSet
{
	public readonly PlayerAction Submit;

	public readonly PlayerAction HalfStack;

	public readonly PlayerAction RightStick;

	public readonly PlayerAction PageUp;

	public readonly PlayerAction PageDown;

	/// <summary>The buttons that turn the page of a paged list (the bumpers).</summary>
	public readonly PlayerAction WindowPagingLeft;

	public readonly PlayerAction WindowPagingRight;

	public readonly PlayerAction Cancel;

	public PlayerActionsGUI()
	{
		this.Submit = new PlayerAction("Submit", this);
		this.HalfStack = new PlayerAction("HalfStack", this);
		this.RightStick = new PlayerAction("RightStick", this);
		this.PageUp = new PlayerAction("PageUp", this);
		this.PageDown = new PlayerAction("PageDown", this);
		this.WindowPagingLeft = new PlayerAction("WindowPagingLeft", this);
		this.WindowPagingRight = new PlayerAction("WindowPagingRight", this);
		this.Cancel = new PlayerAction("Cancel", this);
		this.Cancel.AddDefaultBinding(Key.Escape);
	}
}
