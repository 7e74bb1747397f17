/*
 * These xUnit tests start a local game through LocalGame and pump engine frames by hand with
 * EngineLoop.RunFrame. They check four areas: views built from the shipped XML, the XUiM model
 * helpers, drag-and-drop into the world, and quest objectives driven by UI actions. Each test
 * calls LocalGame.Stop in a finally block, so the next test starts from a fresh game even when an
 * assertion throws. Timed effects such as fades and crafting are advanced with RunFramesFor rather
 * than single frames.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class XUiTests
{
    /// <summary>
    /// Pumps one frame every 20 ms until Time.time passes the deadline taken at the start, so
    /// time-based UI work gets real frames to progress. The loop ends only once Time.time has
    /// advanced by _seconds.
    /// </summary>
    private static void RunFramesFor(float _seconds)
    {
        float end = Time.time + _seconds;
        while (Time.time < end)
        {
            Thread.Sleep(20);
            EngineLoop.RunFrame();
        }
    }

    [Fact]
    public void ShippedXmlBuildsViewsThatApplyTheirAttributesStylesAndBindings()
    {
        try
        {
            LocalGame.Start();
            XUiController group = LocalGame.Xui.FindWindowGroupByName("backpack");
            // Every child controller in the shipped backpack group must be exactly the base
            // XUiController type, not a subclass.
            Assert.All(group.GetChildrenByType<XUiController>(), _c => Assert.Equal(typeof(XUiController), _c.GetType()));
            LocalPlayerUI.primaryUI.windowManager.Open("backpack", true);
            // One frame is run after opening, before the window's parent transform and soft-cursor
            // registration are checked.
            EngineLoop.RunFrame();
            XUiV_Window window = (XUiV_Window)group.GetChildById("windowBackpack").ViewComponent;
            Assert.Equal("LeftTop", window.UiTransform.parent.name);
            Assert.Contains(window, LocalGame.Xui.SoftCursorWindows);
            XUiV_Label title = (XUiV_Label)group.GetChildById("title").ViewComponent;
            Assert.Equal("BACKPACK", title.Label.text);
            Assert.Equal(20, title.Label.fontSize);
            // The red channel is a float, so 222/255 (about 0.871) is compared to three decimal
            // places.
            Assert.Equal(222f / 255f, title.Label.color.r, 3);
            Assert.Equal(NGUIText.Alignment.Center, title.Label.alignment);
            Assert.Equal(8, ((XUiV_Grid)group.GetChildById("slots").ViewComponent).Grid.maxPerLine);
            Assert.True(((XUiV_Button)group.GetChildById("btnSort").ViewComponent).EventOnPress);
            Assert.Equal("ButtonIconsKeyboard", ((XUiV_GamepadIcon)group.GetChildById("sortIcon").ViewComponent).UIAtlas);

            // The window fades in: alpha is below 1 right after opening and reaches 1 after 0.3 s
            // of frames. Close sets it straight back to 0 with no frame in between and also drops
            // the window from the soft-cursor list.
            Assert.True(window.Panel.alpha < 1f);
            RunFramesFor(0.3f);
            Assert.Equal(1f, window.Panel.alpha);
            LocalPlayerUI.primaryUI.windowManager.Close("backpack");
            Assert.Equal(0f, window.Panel.alpha);
            Assert.DoesNotContain(window, LocalGame.Xui.SoftCursorWindows);

            XUiC_ItemActionList list = LocalGame.Group<XUiC_ItemActionList>("actions");
            XUiV_Label label = LocalGame.Add<XUiC_ItemActionEntry, XUiV_Label>(list, "entry");
            // The new binding is not stored. The label check below shows it takes effect once
            // created.
            new BindingInfo(label, "text", "{actionname} ({enabled})");
            LocalGame.Open(list);
            list.AddActionListEntry(new ItemActionEntryDrop(list));
            ((XUiC_ItemActionEntry)label.Controller).ItemActionEntry = list.ItemActionEntries[0];
            // A frame is needed before the bound label text is read. The template fills
            // {actionname} and {enabled} from the drop entry, giving "lootDrop (True)".
            EngineLoop.RunFrame();
            Assert.Equal("lootDrop (True)", label.Label.text);

            // Two values expand to four: "1,2" gives left and right 1, top and bottom 2.
            XUi_Thickness thickness = XUi_Thickness.Parse("1,2");
            Assert.Equal(new[] { 1, 2, 1, 2 }, new[] { thickness.left, thickness.top, thickness.right, thickness.bottom });
        }
        finally
        {
            LocalGame.Stop();
        }
    }

    [Fact]
    public void ModelsGiveItemStatsBuffTextLootOpsQuestTrackingArchetypesServiceStatsAndEquipment()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            XUi xui = LocalGame.Xui;
            // A single canned-food stack yields one stats string that holds sell value, health
            // gain and food gain together.
            List<string> stats = XUiM_ItemStack.GetItemStats(LocalGame.Stack("foodCanBeef", 1), xui);
            Assert.Single(stats);
            Assert.Contains("xuiItemStatSellValue 30", stats[0]);
            Assert.Contains("xuiItemStatHPGain: +5", stats[0]);
            Assert.Contains("xuiItemStatFoodGain: +30", stats[0]);

            // 3725 seconds splits as 1 hour, 2 minutes and 5 seconds.
            Assert.Equal("1xuiStatModifierTimeHours 2xuiStatModifierTimeMinutes 5xuiStatModifierTimeSeconds", XUiM_PlayerBuffs.GetTimeString(3725));
            MultiBuff buff = new MultiBuff(null) { Timer = new BuffTimerDuration { Duration = 100, TickRate = 20 } };
            buff.StatModifiers.Add(new StatModifierValueOT(player.Stats.Health, 2f, 5f));
            // The buff info text ends with a newline, so splitting it gives a trailing empty
            // element.
            Assert.Equal(new[] { "  5XUISTATMODIFIERTIMESECONDS XUIDURATION", "XUISTATMODIFIEROT", string.Empty }, XUiM_PlayerBuffs.GetInfoFromBuff(player, new EntityUINotification { Buff = buff }, null).Split('\n'));
            // 36000 gives 1.5 days, which implies 24000 time units per day. 46900 / 24000 is about
            // 1.954 and is shown as 1.9, so the value is cut to one decimal, not rounded.
            Assert.Equal("1.5 xuiDay", XUiM_PlayerBuffs.GetBuffTimerDurationString(new BuffTimerScheduled { Duration = 36000, StartTime = GameManager.Instance.World.worldTime }));
            Assert.Equal("1.9 xuiDay", XUiM_PlayerBuffs.GetBuffTimerDurationString(new BuffTimerScheduled { Duration = 46900, StartTime = GameManager.Instance.World.worldTime }));

            // The 3x1 container holds rocks in slot 0 and 10 wood in slot 2. Adding 5 wood yields
            // a single wood stack of 15. Sorting leaves rocks, then wood, then the empty slot.
            xui.lootContainer = new TileEntityLootContainer(null);
            xui.lootContainer.SetContainerSize(new Vector2i(3, 1), true);
            xui.lootContainer.UpdateSlot(2, LocalGame.Stack("resourceWood", 10));
            xui.lootContainer.UpdateSlot(0, LocalGame.Stack("resourceRockSmall", 4));
            Assert.True(XUiM_LootContainer.AddItem(LocalGame.Stack("resourceWood", 5), xui));
            XUiM_LootContainer.SortStacks(xui);
            Assert.Equal(new[] { "resourceRockSmall:4", "resourceWood:15", ":0" }, xui.lootContainer.items.Select(_s => (_s.IsEmpty() ? string.Empty : _s.itemValue.ItemClass.GetItemName()) + ":" + _s.count));
            // TakeAll moves everything into the player inventory and leaves every container slot
            // empty.
            Assert.True(XUiM_LootContainer.TakeAll(xui));
            Assert.Equal(15, xui.PlayerInventory.GetItemCount(ItemClass.GetItem("resourceWood")));
            Assert.All(xui.lootContainer.items, _s => Assert.True(_s.IsEmpty()));

            // Each assignment to TrackedQuest raises the event, including setting it to null, so
            // two assignments count 2.
            int changes = 0;
            xui.QuestTracker.OnTrackedQuestChanged += () => changes++;
            xui.QuestTracker.TrackedQuest = QuestClass.CreateQuest("quest_treasure");
            xui.QuestTracker.TrackedQuest = null;
            Assert.Equal(2, changes);

            Assert.Equal(new[] { "BaseMale", "BaseFemale" }, new XUiM_Archetypes().GetArchetypeNameList());

            xui.Trader.TraderTileEntity = new TileEntityVendingMachine(null);
            xui.Trader.TraderTileEntity.TraderData.TraderID = 2;
            // The expected rent text is newline-separated with a trailing newline, for a vending
            // machine with trader ID 2.
            Assert.Equal("xtTraderInfoRentPrice 100\nxtRentTimeLong 3 vendingRentDaysLabel\nlblRentTimeLeft 3xuiStatModifierTimeHours  \n", XUiM_InGameService.GetServiceStats(xui, new InGameService { ServiceType = InGameService.InGameServiceTypes.VendingRent }));

            player.bag.SetSlot(0, LocalGame.Stack("armorChest", 1));
            player.bag.SetSlot(1, LocalGame.Stack("apparelShirt", 1));
            XUiC_ItemStack[] slots;
            XUiC_ItemActionList list = LocalGame.OpenBackpack(out slots);
            int refreshes = 0;
            XUiEvent_RefreshEquipment counter = _e => refreshes++;
            XUiM_PlayerEquipment.HandleRefreshEquipment += counter;
            // The action list must be pointed at a slot before pressing Wear, so it is reset for
            // each of the two items.
            list.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Item, slots[0]);
            LocalGame.Press<ItemActionEntryWear>(list);
            list.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Item, slots[1]);
            LocalGame.Press<ItemActionEntryWear>(list);
            // The handler is removed from the static event before the assertions, so a failing
            // assert cannot leave it attached for later tests.
            XUiM_PlayerEquipment.HandleRefreshEquipment -= counter;
            Assert.True(player.bag.GetSlots()[1].IsEmpty());
            Assert.Equal(2, refreshes);
            // Armor and shirt end up in different equipment slots. Two Wear presses give two
            // refresh events, and the shirt's bag slot is emptied.
            Assert.Equal("armorChest", player.equipment.GetSlotItem(Equipment.GetSlotIndex(3, 2)).ItemClass.GetItemName());
            Assert.Equal("apparelShirt", player.equipment.GetSlotItem(Equipment.GetSlotIndex(3, 1)).ItemClass.GetItemName());
        }
        finally
        {
            LocalGame.Stop();
        }
    }

    [Fact]
    public void StackDroppedOnEmptySpaceGoesIntoTheWorld()
    {
        try
        {
            LocalGame.Start();
            XUi xui = LocalGame.Xui;
            XUiController group = LocalGame.Group<XUiController>("dragAndDrop");
            XUiC_DragAndDropWindow drag = LocalGame.Add<XUiC_DragAndDropWindow, XUiV_Window>(group, "drag").Controller as XUiC_DragAndDropWindow;
            // The drag window is anchored at screen center before the group opens.
            drag.ViewComponent.ParseAttribute("anchor", "CenterCenter", group);
            LocalGame.Add<XUiC_ItemStack>(drag, "stack");
            xui.dragAndDrop = drag;
            LocalGame.Open(group);
            drag.InMenu = true;
            drag.CurrentStack = LocalGame.Stack("resourceWood", 10);
            UICamera camera = LocalPlayerUI.primaryUI.uiCamera;
            // Hovering the camera's fall-through object stands for the pointer being over empty
            // space rather than any widget.
            camera.hoveredObject = camera.fallThrough;
            camera.buttonsDown.Add(UICamera.MouseButton.RightButton);
            EngineLoop.RunFrame();
            // A right click over empty space drops a single item: 10 becomes 9, and the drop-all
            // callout is shown.
            Assert.Equal(9, drag.CurrentStack.count);
            Assert.Contains(xui.calloutWindow.GetShownCallouts(), _c => _c.Action == "xuiDragDropAllDrop");
            camera.buttonsDown.Add(UICamera.MouseButton.LeftButton);
            EngineLoop.RunFrame();
            Assert.True(drag.CurrentStack.IsEmpty());
            // The left click then drops the remaining 9, so the world holds two item entities with
            // counts 1 and 9.
            Assert.Equal(new[] { 1, 9 }, GameManager.Instance.World.Entities.list.OfType<EntityItem>().Select(_e => _e.itemStack.count));
        }
        finally
        {
            LocalGame.Stop();
        }
    }

    [Fact]
    public void WearingCraftingSpendingAPointAndOpeningAWindowReachTheActiveQuestsObjectives()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            Quest quest = QuestClass.CreateQuest("quest_firstSteps");
            player.QuestJournal.AddQuest(quest);
            player.bag.SetSlot(0, LocalGame.Stack("apparelShirt", 1));
            XUiC_ItemStack[] slots;
            XUiC_ItemActionList list = LocalGame.OpenBackpack(out slots);
            list.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Item, slots[0]);
            LocalGame.Press<ItemActionEntryWear>(list);
            XUiC_CraftingWindowGroup crafting = LocalGame.Group<XUiC_CraftingWindowGroup>("crafting");
            // The crafting group's controller gets the live XUi before the group is registered and
            // opened.
            crafting.WindowGroup.Controller.xui = LocalGame.Xui;
            LocalGame.Xui.AddWindowGroup(crafting.WindowGroup);
            LocalPlayerUI.primaryUI.windowManager.Open("crafting", true, false, false);
            crafting.AddItemToQueue(CraftingManager.GetAllRecipes().Single(_r => _r.GetName() == "meleeToolStoneAxe"), 1);
            QuestEventManager.Current.SpendSkillPoint(player.Skills.GetSkillByName("Mining"));
            // Wearing, queueing the axe and spending a point leave the quest's four objectives
            // complete, incomplete, complete, incomplete. The rest need frames.
            Assert.Equal(new[] { true, false, true, false }, quest.Objectives.Select(_o => _o.Complete));
            LocalPlayerUI.primaryUI.windowManager.Open("backpack", true, false, false);
            // About a second of frames lets the queued axe finish and lets opening the backpack
            // count. After that, every objective is complete and exactly one axe has been crafted.
            RunFramesFor(1.1f);
            Assert.All(quest.Objectives, _o => Assert.True(_o.Complete));
            Assert.Equal(1, LocalGame.Xui.PlayerInventory.GetItemCount(ItemClass.GetItem("meleeToolStoneAxe")));
            Assert.Equal(1, XUiM_Player.GetItemsCrafted(player));
        }
        finally
        {
            LocalGame.Stop();
        }
    }
}
