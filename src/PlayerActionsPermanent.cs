using InControl;

/// <summary>A player's actions that work in game and in the menus alike: activating what the player looks at.</summary>
public class PlayerActionsPermanent : PlayerActionSet
{
	public readonly PlayerAction Activate;

	public readonly PlayerAction Reload;

	public PlayerActionsPermanent()
	{
		this.Activate = new PlayerAction("Activate", this);
		this.Reload = new PlayerAction("Reload", this);
	}
}
