/// <summary>The quest events that carry a name: a skill a point was spent on, a window that opened.</summary>
public delegate void QuestEvent_SkillPointSpent(string _skillName);

public delegate void QuestEvent_WindowOpened(string _windowName);
