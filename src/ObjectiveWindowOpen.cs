/// <summary>Met once the player opens the window that ID names.</summary>
public class ObjectiveWindowOpen : BaseObjective
{
	public override void AddHooks()
	{
		QuestEventManager.Current.WindowOpened += this.Current_WindowOpened;
	}

	public override void RemoveHooks()
	{
		QuestEventManager.Current.WindowOpened -= this.Current_WindowOpened;
	}

	private void Current_WindowOpened(string _windowName)
	{
		if (_windowName == this.ID)
		{
			this.Complete = true;
		}
	}
}
