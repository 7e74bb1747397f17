using System.Collections.Generic;

/// <summary>A user's stack of input action sets: the one pushed last is the one in use.</summary>
public class LocalPlayerInput
{
	private readonly List<PlayerActionsLocal> stack = new List<PlayerActionsLocal>();

	public void Push(PlayerActionsLocal _actions, object _owner)
	{
		this.stack.Add(_actions);
	}

	public void Reset()
	{
		this.stack.Clear();
	}
}
