using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The windows of part 2 that ask LocalPlayerManager whether the screen is split: quest journal and
/// tracker, toolbelt, and the ranged trap (which names the toolbelt's window). They build once
/// LocalPlayerManager does (see the pending list).
/// </summary>
public partial class XUiWindowPart2Tests
{
    private static XUiV_Button Button(XUiController _parent, string _id)
    {
        XUiV_Button button = LocalGame.Add<XUiController, XUiV_Button>(_parent, _id);
        button.EventOnPress = true;
        return button;
    }

    private static T[] Rows<T>(XUiController _parent, int _count) where T : XUiController, new()
    {
        return Enumerable.Range(0, _count).Select(_i => LocalGame.Add<T, XUiV_Button>(_parent, "row" + _i).Controller as T).ToArray();
    }

    [Fact]
    public void QuestJournalListsPagesSelectsTracksAndRemovesTheQuestsWithTheirObjectivesAndChainedRewards()
    {
        InLocalGame(player =>
        {
            foreach (string id in new[] { "quest_firstSteps", "quest_cureInfection", "quest_treasure" })
            {
                player.QuestJournal.AddQuest(QuestClass.CreateQuest(id));
            }
            XUiC_QuestWindowGroup group = LocalGame.Group<XUiC_QuestWindowGroup>("questwindow");
            XUiC_QuestListWindow listWindow = Window<XUiC_QuestListWindow>(group, "list");
            XUiC_QuestEntry[] entries = Rows<XUiC_QuestEntry>(LocalGame.Add<XUiC_QuestList>(listWindow, "quests"), 2);
            foreach (XUiC_QuestEntry entry in entries)
            {
                entry.ViewComponent.EventOnPress = true;
            }
            XUiV_Button track = Button(listWindow, "trackButton");
            Button(listWindow, "nextButton");
            XUiV_Button remove = Button(listWindow, "removeButton");
            XUiV_Button previous = Button(listWindow, "previousPageButton");
            XUiV_Button next = Button(listWindow, "nextPageButton");
            Label(listWindow, "pageLabel");
            XUiC_TextInput search = LocalGame.Add<XUiC_TextInput>(listWindow, "searchInput");
            XUiV_Label title = Label(Window<XUiC_QuestObjectivesWindow>(group, "objectives"), "title", "{label_title}");
            XUiC_QuestObjectiveEntry[] objectives = Rows<XUiC_QuestObjectiveEntry>(LocalGame.Add<XUiC_QuestObjectiveList>(title.Controller.Parent, "list"), 2);
            XUiC_QuestRewardEntry[] rewards = Rows<XUiC_QuestRewardEntry>(LocalGame.Add<XUiC_QuestRewardList>(Window<XUiC_QuestRewardsWindow>(group, "rewards"), "list"), 2);
            Window<XUiC_QuestDescriptionWindow>(group, "description");
            LocalGame.Open(group);
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            Assert.Equal(new[] { "First steps", "Cure the infection" }, entries.Select(_e => QuestClass.GetQuest(_e.Quest.ID).Name));
            Assert.Equal("First steps", title.Text);
            Assert.Equal(new[] { "apparelShirt", "meleeToolStoneAxe" }, objectives.Select(_o => _o.Objective.ID));
            LocalGame.Press(entries[1].ViewComponent);
            EngineLoop.RunFrame();
            Assert.Equal("Cure the infection", title.Text);
            Assert.IsType<RewardQuest>(rewards[0].Reward);
            Assert.Null(rewards[1].Reward);
            LocalGame.Press(track);
            Assert.Same(entries[1].Quest, LocalGame.Xui.QuestTracker.TrackedQuest);

            LocalGame.Press(next);
            EngineLoop.RunFrame();
            Assert.Equal("quest_treasure", entries[0].Quest.ID);
            LocalGame.Press(previous);
            search.Text = "Find";
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            Assert.Equal(new[] { "quest_treasure", null }, entries.Select(_e => _e.Quest == null ? null : _e.Quest.ID));
            LocalGame.Press(entries[0].ViewComponent);
            LocalGame.Press(remove);
            Assert.Equal(2, player.QuestJournal.quests.Count);
        });
    }

    [Fact]
    public void QuestTrackerShowsTheTrackedQuestAndItsObjectives()
    {
        InLocalGame(player =>
        {
            XUiController group = LocalGame.Group<XUiController>("questTracker");
            XUiC_QuestTrackerWindow tracker = Window<XUiC_QuestTrackerWindow>(group, "tracker");
            XUiV_Label name = Label(tracker, "name", "{questname} {questlinespacing}");
            XUiC_QuestObjectiveEntry[] rows = Rows<XUiC_QuestObjectiveEntry>(LocalGame.Add<XUiC_QuestTrackerObjectiveList>(tracker, "objectives"), 2);
            LocalGame.Open(group);
            EngineLoop.RunFrame();
            Assert.Equal(" 85", name.Text);
            Quest quest = QuestClass.CreateQuest("quest_firstSteps");
            player.QuestJournal.AddQuest(quest);
            LocalGame.Xui.QuestTracker.TrackedQuest = quest;
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            Assert.Equal("First steps 108", name.Text);
            Assert.Same(quest.Objectives[0], rows[0].Objective);
        });
    }

    [Fact]
    public void ToolbeltHidesWhileThePlayerRidesAVehicleOrIsDead()
    {
        InLocalGame(player =>
        {
            XUiController group = LocalGame.Group<XUiController>("toolbelt");
            XUiC_ToolbeltWindow toolbelt = Window<XUiC_ToolbeltWindow>(group, "toolbelt");
            LocalGame.Open(group);
            EngineLoop.RunFrame();
            Assert.True(toolbelt.ViewComponent.IsVisible);
            player.AttachedToEntity = new GameObject("minibike").AddComponent<EntityVehicle>();
            EngineLoop.RunFrame();
            Assert.False(toolbelt.ViewComponent.IsVisible);
            player.AttachedToEntity = null;
            player.Kill(DamageResponse.New(true));
            EngineLoop.RunFrame();
            Assert.False(toolbelt.ViewComponent.IsVisible);
        });
    }

    [Fact]
    public void RangedTrapWindowFillsLocksAndAimsTheTrapAndClosesWhenItsBlockGoes()
    {
        InLocalGame(player =>
        {
            Vector3i pos = new Vector3i((int)player.position.x, 59, (int)player.position.z);
            GameManager.Instance.World.SetBlockRPC(pos, Block.GetBlockValue("autoTurret"));
            Chunk chunk = GameManager.Instance.World.GetChunkFromWorldPos(pos.x, pos.y, pos.z);
            TileEntityPoweredRangedTrap trap = new TileEntityPoweredRangedTrap(chunk) { localChunkPos = World.toBlock(pos) };
            chunk.AddTileEntity(trap);
            Xui.dragAndDrop = new XUiC_DragAndDropWindow { xui = Xui };
            XUiC_PowerRangedTrapWindowGroup group = LocalGame.Group<XUiC_PowerRangedTrapWindowGroup>(XUiC_PowerRangedTrapWindowGroup.ID);
            XUiC_WindowNonPagingHeader header = LocalGame.Add<XUiC_WindowNonPagingHeader>(group, "header");
            XUiV_Label name = Label(header, "lblName");
            XUiC_PowerRangedAmmoSlots ammo = Window<XUiC_PowerRangedAmmoSlots>(group, "ammo");
            XUiC_RequiredItemStack[] slots = Enumerable.Range(0, 3).Select(_i => LocalGame.Add<XUiC_RequiredItemStack>(ammo, "slot" + _i)).ToArray();
            XUiController lockPanel = LocalGame.Add<XUiController>(LocalGame.Add<XUiController>(group, "lblRequestToolLock"), "lockPanel");
            XUiV_Button locked = Button(lockPanel, "btnLocked");
            XUiV_Label lockState = Label(lockPanel, "lblLockState");
            XUiC_PowerRangedTrapOptions options = Window<XUiC_PowerRangedTrapOptions>(group, "options");
            LocalGame.Add<XUiController>(options, "rangeOptions");
            XUiV_Button self = Button(options, "btnTargetSelf");
            XUiV_Button zombies = Button(options, "btnTargetZombies");
            LocalGame.Add<XUiC_CameraWindow>(group, "WindowPowerRangedTrapCamera");
            LocalGame.Xui.AddWindowGroup(group.WindowGroup);
            group.TileEntity = trap;
            Windows.Open(XUiC_PowerRangedTrapWindowGroup.ID, true);
            Assert.Equal("autoTurret", name.Text);
            Assert.Equal("xuiRequestToolsUnlocked", lockState.Text);
            Assert.True(zombies.Selected && !self.Selected);
            LocalGame.Press(self);
            LocalGame.Press(zombies);
            Assert.Equal(5, trap.TargetType);
            LocalGame.Press(locked);
            Assert.False(trap.IsLocked);
            slots[1].ItemStack = LocalGame.Stack("resourceRockSmall", 10);
            Assert.Equal(10, trap.AmmoCount);
            Assert.Equal(10, trap.ItemSlots[1].count);
            LocalGame.Press(locked);
            Assert.True(trap.IsLocked && slots.All(_s => _s.ToolLock));
            trap.OnDestroy();
            Assert.False(Windows.IsWindowOpen(XUiC_PowerRangedTrapWindowGroup.ID));
            Assert.False(trap.IsUserAccessing());
        });
    }
}
