using InControl;

/// <summary>The actions that belong to no player (such as the console key); one set for the machine.</summary>
public class PlayerActionsGlobal : PlayerActionSet
{
	public static PlayerActionsGlobal Instance { get; private set; }

	public static void Init()
	{
		if (Instance == null)
		{
			Instance = new PlayerActionsGlobal();
		}
	}
}
