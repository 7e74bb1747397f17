using InControl;

/// <summary>
/// The input of one local player: the in-game actions, with the menu (GUI) actions and the
/// actions that work everywhere, all read from the player's device.
/// </summary>
public class PlayerActionsLocal : PlayerActionSet
{
	public readonly uint PlayerId;

	public readonly PlayerAction Activate;

	public readonly PlayerActionsGUI GUIActions = new PlayerActionsGUI();

	public readonly PlayerActionsPermanent PermanentActions = new PlayerActionsPermanent();

	public PlayerActionsLocal(uint _playerId)
	{
		this.PlayerId = _playerId;
		this.Activate = new PlayerAction("Activate", this);
		this.Activate.AddDefaultBinding(Key.E);
	}

	/// <summary>The player's sets, its own first.</summary>
	public PlayerActionSet[] PlayerActionSets
	{
		get
		{
			return new PlayerActionSet[] { this, this.GUIActions, this.PermanentActions };
		}
	}

	/// <summary>Every set of the player reads from the device; null leaves the player without one.</summary>
	public void SetInputDevice(InputDevice _device)
	{
		foreach (PlayerActionSet set in this.PlayerActionSets)
		{
			set.Device = _device;
		}
	}
}
