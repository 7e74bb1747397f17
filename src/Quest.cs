using System.Collections.Generic;

/// <summary>
/// A quest a player holds: its journal, its state and the values its actions store.
/// </summary>
public class Quest
{
	/// <summary>The id of its QuestClass.</summary>
	public string ID;

	public List<BaseObjective> Objectives = new List<BaseObjective>();

	public QuestJournal OwnerJournal;

	public bool Tracked;

	public bool Active;

	public Dictionary<string, string> DataVariables = new Dictionary<string, string>();
}
