using InControl;

/// <summary>A player's actions that work in game and in the menus alike.</summary>
public class PlayerActionsPermanent : PlayerActionSet
{
	public readonly PlayerAction Activate;

	public PlayerActionsPermanent()
	{
		this.Activate = new PlayerAction("Activate", this);
	}
}
