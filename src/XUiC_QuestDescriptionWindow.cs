/*
 * Shows the description of one quest. SetQuest takes a quest entry and sets CurrentQuest from it,
 * or sets it to null. The setter looks up the quest's QuestClass by its ID and refreshes the
 * bindings, and GetBindingValue then reads the description, category and subtitle from that class.
 * With no quest, each text field is empty except the combined title, which shows a localized none
 * text.
 */
using System.Collections.Generic;

public class XUiC_QuestDescriptionWindow : XUiController
{
    private XUiC_QuestEntry questEntry;

    private QuestClass questClass;

    /// <summary>
    /// Localized at Init and shown in the combined title field when no quest is set.
    /// </summary>
    private string noneString;

    private Quest currentQuest;

    private static Dictionary<string, int> indexLookup;

    public Quest CurrentQuest
    {
        get
        {
            return currentQuest;
        }
        set
        {
            currentQuest = value;
            questClass = ((currentQuest == null) ? null : QuestClass.GetQuest(currentQuest.ID));
            RefreshBindings(true);
        }
    }

    public override void Init()
    {
        base.Init();
        noneString = Localization.Get(A.US.ZZ(275014), string.Empty);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        RefreshBindings(false);
    }

    public override bool GetBindingValue(ref string value, BindingItem binding)
    {
        string fieldName = binding.FieldName;
        // Built once and shared by every instance; a null or unknown field name returns false.
        if (fieldName != null && (indexLookup ?? (indexLookup = new Dictionary<string, int>
        {
            { A.US.ZZ(282431), 0 },
            { A.US.ZZ(282464), 1 },
            { A.US.ZZ(282491), 2 },
            { A.US.ZZ(282518), 3 },
            { A.US.ZZ(275053), 4 }
        })).TryGetValue(fieldName, out var index))
        {
            switch (index)
            {
                case 0:
                    value = ((currentQuest == null) ? string.Empty : questClass.Description);
                    return true;
                case 1:
                    value = ((currentQuest == null) ? string.Empty : questClass.Category);
                    return true;
                case 2:
                    value = ((currentQuest == null) ? string.Empty : questClass.SubTitle);
                    return true;
                case 3:
                    // Passes the category and the subtitle to a format string.
                    value = ((currentQuest == null) ? noneString : string.Format(A.US.ZZ(203899), questClass.Category, questClass.SubTitle));
                    return true;
                case 4:
                    // Gives "True" when no quest is set and "False" otherwise.
                    value = ((currentQuest == null) ? true : false).ToString();
                    return true;
            }
        }
        return false;
    }

    public void SetQuest(XUiC_QuestEntry questEntry)
    {
        this.questEntry = questEntry;
        if (this.questEntry != null)
        {
            CurrentQuest = this.questEntry.Quest;
        }
        else
        {
            CurrentQuest = null;
        }
    }
}
