/*
 * Shows the tracked quest's name, subtitle, icon and objective list, and reports through bindings
 * whether a quest exists and the player is alive. OnOpen subscribes to tracked-quest and journal
 * change events, and their handlers mark the controller dirty. Update also marks it dirty when the
 * view's visibility disagrees with the player's alive state. While the tracker is shown, it then
 * pushes the quest to the objective list and refreshes the bindings. While showQuestTracker is
 * false, no refresh work runs.
 */
using System;
using System.Collections.Generic;

public class XUiC_QuestTrackerWindow : XUiController
{
    /// <summary>
    /// Static and shared by all instances. It is empty until Init copies the owning window group's
    /// ID into it.
    /// </summary>
    public static string ID = string.Empty;

    private XUiC_QuestTrackerObjectiveList objectivesList;

    private EntityPlayerLocal player;

    private QuestClass currentQuestClass;

    private bool showQuestTracker;

    private Quest currentQuest;

    private static readonly Dictionary<string, int> BindingIndexTable = new Dictionary<string, int>(StringComparer.Ordinal)
    {
        { "questname", 0 },
        { "subtitle", 1 },
        { "questicon", 2 },
        { "playeralive", 3 },
        { "nocurrentquest", 4 },
        { "questlinespacing", 5 }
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
            currentQuestClass = ((currentQuest == null) ? null : QuestClass.GetQuest(currentQuest.ID));
            // With the tracker hidden the quest is stored but the bindings are left stale, because
            // Update also refreshes only while it is shown.
            if (showQuestTracker)
            {
                RefreshBindings(true);
            }
        }
    }

    public override void Init()
    {
        base.Init();
        ID = WindowGroup.ID;
        objectivesList = GetChildByType<XUiC_QuestTrackerObjectiveList>();
        // Split-screen play starts with the tracker hidden.
        ShowQuestTracker(!LocalPlayerManager.isSplitScreen);
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
        // The local player is cached on the first Update and reused after that.
        if (player == null)
        {
            player = xui.playerUI.entityPlayer;
        }
        // Visible while the player is dead, or hidden while alive, means the shown state is out of
        // date, so a refresh is forced.
        if (ViewComponent.IsVisible && player.IsDead())
        {
            IsDirty = true;
        }
        else if (!ViewComponent.IsVisible && !player.IsDead())
        {
            IsDirty = true;
        }
        if (IsDirty && showQuestTracker)
        {
            objectivesList.Quest = currentQuest;
            RefreshBindings(true);
            IsDirty = false;
        }
    }

    public override void OnOpen()
    {
        base.OnOpen();
        xui.QuestTracker.OnTrackedQuestChanged += HandleOnTrackedQuestChanged;
        xui.playerUI.entityPlayer.QuestJournal.QuestChanged += HandleOnPlayerQuestChanged;
        xui.playerUI.entityPlayer.QuestJournal.HandleBackwardsCompatibilityIssue();
        // Picks up the quest tracked before the window opened, since the events only report later
        // changes.
        CurrentQuest = xui.QuestTracker.TrackedQuest;
        ShowQuestTracker(!LocalPlayerManager.isSplitScreen);
    }

    public override void OnClose()
    {
        base.OnClose();
        // Removes the handlers added in OnOpen, but only while the game is running.
        if (XUi.IsGameRunning())
        {
            xui.QuestTracker.OnTrackedQuestChanged -= HandleOnTrackedQuestChanged;
            xui.playerUI.entityPlayer.QuestJournal.QuestChanged -= HandleOnPlayerQuestChanged;
        }
    }

    private void HandleOnTrackedQuestChanged()
    {
        CurrentQuest = xui.QuestTracker.TrackedQuest;
        IsDirty = true;
    }

    private void HandleOnPlayerQuestChanged(Quest quest)
    {
        // Journal changes to any quest other than the tracked one are ignored.
        if (CurrentQuest == quest)
        {
            IsDirty = true;
        }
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
                    value = ((CurrentQuest == null) ? string.Empty : currentQuestClass.Icon);
                    return true;
                case 3:
                    // False before the first Update, because the player is still null until then.
                    value = (CurrentQuest != null && XUi.IsGameRunning() && player != null && !player.IsDead()).ToString();
                    return true;
                case 4:
                    value = (CurrentQuest == null).ToString();
                    return true;
                case 5:
                    // The spacing is a fixed 85 with no quest, otherwise 27 per objective. For
                    // example, three objectives give 81.
                    if (CurrentQuest == null)
                    {
                        value = "85";
                    }
                    else
                    {
                        value = (CurrentQuest.Objectives.Count * 27).ToString();
                    }
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Keeps the flag and the view's visibility in step. The flag also gates the refreshes in
    /// Update and in the CurrentQuest setter.
    /// </summary>
    public void ShowQuestTracker(bool _show)
    {
        showQuestTracker = _show;
        ViewComponent.IsVisible = _show;
    }
}
