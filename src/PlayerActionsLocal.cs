using InControl;

/// <summary>The input of one local player: the in-game actions, with those that work everywhere.</summary>
public class PlayerActionsLocal : PlayerActionSet
{
	public readonly uint PlayerId;

	public readonly PlayerAction Activate;

	public readonly PlayerActionsPermanent PermanentActions = new PlayerActionsPermanent();

	public PlayerActionsLocal(uint _playerId)
	{
		this.PlayerId = _playerId;
		this.Activate = new PlayerAction("Activate", this);
		this.Activate.AddDefaultBinding(Key.E);
	}
}
