using InControl;

/// <summary>A player's actions in the menus: submit, taking half a stack, the right stick.</summary>
public class PlayerActionsGUI : PlayerActionSet
{
	public readonly PlayerAction Submit;

	public readonly PlayerAction HalfStack;

	public readonly PlayerAction RightStick;

	public readonly PlayerAction Cancel;

	public PlayerActionsGUI()
	{
		this.Submit = new PlayerAction("Submit", this);
		this.HalfStack = new PlayerAction("HalfStack", this);
		this.RightStick = new PlayerAction("RightStick", this);
		this.Cancel = new PlayerAction("Cancel", this);
		this.Cancel.AddDefaultBinding(Key.Escape);
	}
}
