using System.Collections.Generic;

/// <summary>
/// A quest a player holds: its journal, its state and the values its actions store.
/// </summary>
public class Quest
{
	public QuestJournal OwnerJournal;

	public bool Tracked;

	public bool Active;

	public Dictionary<string, string> DataVariables = new Dictionary<string, string>();
}
