/// <summary>Handles a quest taken into or out of a player's journal.</summary>
public delegate void QuestJournal_QuestEvent(Quest _quest);
