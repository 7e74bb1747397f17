/*
 * Shows the name and subtitle of the quest picked from a quest entry and switches between a
 * rewards panel and an in-progress panel. SetQuest is the entry point. It sets CurrentQuest, whose
 * setter looks up the quest's class and refreshes the bindings, and hands the same quest to the
 * child reward list. GetBindingValue answers each binding by mapping its field name to a switch
 * case through a static table.
 */
using System;
using System.Collections.Generic;

public class XUiC_QuestRewardsWindow : XUiController
{
    private XUiC_QuestEntry currentQuestEntry;

    private XUiC_QuestRewardList rewardsList;

    private QuestClass currentQuestClass;

    private Quest currentQuest;

    /// <summary>
    /// Maps binding field names to the case numbers in GetBindingValue. The ordinal comparer makes
    /// lookups case-sensitive, so names must match the layout exactly.
    /// </summary>
    private static readonly Dictionary<string, int> BindingIndexTable = new Dictionary<string, int>(StringComparer.Ordinal)
    {
        { "questname", 0 },
        { "subtitle", 1 },
        { "rewardsPanelVisible", 2 },
        { "inprogressPanelVisible", 3 },
        { "inprogressGroupVisible", 4 }
    };

    public Quest CurrentQuest
    {
        get
        {
            return currentQuest;
        }
        set
        {
            currentQuest = value;
            // Read by the name and subtitle bindings. It is null whenever no quest is set, and
            // those bindings check CurrentQuest before touching it.
            currentQuestClass = ((currentQuest == null) ? null : QuestClass.GetQuest(currentQuest.ID));
            RefreshBindings(true);
        }
    }

    public override void Init()
    {
        base.Init();
        rewardsList = GetChildByType<XUiC_QuestRewardList>();
    }

    public override void OnOpen()
    {
        base.OnOpen();
        RefreshBindings(false);
    }

    public override bool GetBindingValue(ref string value, BindingItem binding)
    {
        int value2;
        if (binding.FieldName != null && BindingIndexTable.TryGetValue(binding.FieldName, out value2))
        {
            switch (value2)
            {
                case 0:
                    value = ((CurrentQuest == null) ? string.Empty : currentQuestClass.Name);
                    return true;
                case 1:
                    value = ((CurrentQuest == null) ? string.Empty : currentQuestClass.SubTitle);
                    return true;
                case 2:
                    // Cases 2 and 3 are complements, so exactly one of the two panels reports
                    // visible for any quest state.
                    value = (CurrentQuest != null).ToString();
                    return true;
                case 3:
                    value = (CurrentQuest == null).ToString();
                    return true;
                case 4:
                    value = string.Empty;
                    // A FinishTime of zero leaves this text empty, as does having no quest. The
                    // label reads in-progress unless the quest is completed, then expiration.
                    if (CurrentQuest != null && CurrentQuest.FinishTime > 0)
                    {
                        ulong finishTime = CurrentQuest.FinishTime;
                        int num = GameUtils.WorldTimeToDays(finishTime);
                        int num2 = GameUtils.WorldTimeToHours(finishTime);
                        int num3 = GameUtils.WorldTimeToMinutes(finishTime);
                        // The day, then hours and minutes zero-padded. For example, day 3 at 7:05
                        // gives the label, the day text, then "3 07:05".
                        value = string.Format("{0}: {1} {2} {3:00}:{4:00}", (CurrentQuest.CurrentState != Quest.QuestState.Completed) ? Localization.Get("xuiInProgress", Localization.QuestPrefix) : Localization.Get("xuiExpirationTime", Localization.QuestPrefix), Localization.Get("lblDay", string.Empty), num, num2, num3);
                    }
                    return true;
            }
        }
        // Reached for a null field name or one missing from the table.
        return false;
    }

    public void SetQuest(XUiC_QuestEntry questEntry)
    {
        currentQuestEntry = questEntry;
        if (currentQuestEntry != null)
        {
            CurrentQuest = currentQuestEntry.Quest;
            rewardsList.Quest = currentQuestEntry.Quest;
        }
        else
        {
            CurrentQuest = null;
        }
    }
}
