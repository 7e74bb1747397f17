/*
 * Presses XUi item action entries in a local game: backpack use, equip, drop and recipes, reading
 * a quest note, crafting, trader buying, price marking and renting, and buying skills. Denied
 * actions show up only as tooltip log lines, so each test hooks Capture onto Logger.Main and
 * checks lines with Logged. Each test builds only the controllers it needs with LocalGame.Group
 * and LocalGame.Add, opens them and presses entries with LocalGame.Press. A finally block unhooks
 * the capture and stops the game. RunFramesUntil runs frames at a raised time scale until a timed
 * action such as eating or crafting has finished.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemActionTests
{
    /// <summary>
    /// Shared by all tests in this class; lines are only ever added, never removed.
    /// </summary>
    private static readonly List<string> log = new List<string>();

    private static void Capture(string _text, string _trace, LogType _type)
    {
        // Capture and Logged both lock the list, so adds and reads never overlap.
        lock (log)
        {
            log.Add(_text);
        }
    }

    private static bool Logged(string _text)
    {
        lock (log)
        {
            // Matches the end of a line, so whatever prefix comes before the text is ignored.
            return log.Any(_l => _l.EndsWith(_text));
        }
    }

    /// <summary>
    /// Sets game time to 20x speed and runs at most 500 frames with a 5 ms sleep before each,
    /// stopping early once _done holds. The time scale is reset before the final assert, so a
    /// failure does not leave it at 20.
    /// </summary>
    private static void RunFramesUntil(System.Func<bool> _done)
    {
        Time.timeScale = 20f;
        for (int i = 0; i < 500 && !_done(); i++)
        {
            System.Threading.Thread.Sleep(5);
            EngineLoop.RunFrame();
        }
        Time.timeScale = 1f;
        Assert.True(_done());
    }

    private static int Count(string _itemName)
    {
        // Counts the named item in the XUi player inventory, wherever it is stored.
        return LocalGame.Xui.PlayerInventory.GetItemCount(ItemClass.GetItem(_itemName));
    }

    [Fact]
    public void BackpackItemActionsEatEquipDropAndFindRecipes()
    {
        Logger.Main.LogCallbacks += Capture;
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            // The bag holds 3 canned beef, 1 stone axe and 5 wood in slots 0 to 2, and toolbelt
            // slot 0 holds 2 small rocks.
            player.bag.SetSlot(0, LocalGame.Stack("foodCanBeef", 3));
            player.bag.SetSlot(1, LocalGame.Stack("meleeToolStoneAxe", 1));
            player.bag.SetSlot(2, LocalGame.Stack("resourceWood", 5));
            player.inventory.SetItem(0, LocalGame.Stack("resourceRockSmall", 2));
            XUiC_RecipeList recipes = LocalGame.Group<XUiC_RecipeList>("recipes");
            // The recipes group is registered so the Recipes action has a window to open.
            LocalGame.Xui.AddWindowGroup(recipes.WindowGroup);
            XUiC_ItemStack[] slots;
            XUiC_ItemActionList list = LocalGame.OpenBackpack(out slots);

            list.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Item, slots[0]);
            // A food stack offers Use, Recipes and Drop in that order.
            Assert.Equal(new[] { typeof(ItemActionEntryUse), typeof(ItemActionEntryRecipes), typeof(ItemActionEntryDrop) }, list.ItemActionEntries.Select(_e => _e.GetType()));
            // The player starts with full food, so eating is refused with a tooltip.
            LocalGame.Press<ItemActionEntryUse>(list);
            Assert.True(Logged("Tooltip: ttIgnoreFullFoodLevel"));
            // At 50 food, eating raises food to 80 and drops the stack from 3 to 2. While the use
            // runs, the beef sits in toolbelt slot 8; once isUsingItemActionEntryUse clears, slot
            // 8 is empty and focus is back on slot 0.
            player.Stats.Food.Value = 50f;
            list.RefreshActionList();
            LocalGame.Press<ItemActionEntryUse>(list);
            Assert.Equal(80f, player.Stats.Food.Value);
            Assert.Equal(2, player.bag.GetSlots()[0].count);
            Assert.Equal("foodCanBeef", player.inventory.GetItem(8).itemValue.ItemClass.GetItemName());
            RunFramesUntil(() => !LocalGame.Xui.isUsingItemActionEntryUse);
            Assert.True(player.inventory.GetItem(8).IsEmpty());
            Assert.Equal(0, player.inventory.GetFocusedItemIdx());

            list.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Item, slots[1]);
            // Equipping puts the axe in toolbelt slot 0, and the 2 rocks that were there stay in
            // the inventory.
            LocalGame.Press<ItemActionEntryEquip>(list);
            Assert.Equal("meleeToolStoneAxe", player.inventory.GetItem(0).itemValue.ItemClass.GetItemName());
            Assert.Equal(2, Count("resourceRockSmall"));

            list.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Item, slots[2]);
            // Dropping empties bag slot 2 and spawns exactly one EntityItem carrying all 5 wood.
            LocalGame.Press<ItemActionEntryDrop>(list);
            Assert.True(player.bag.GetSlots()[2].IsEmpty());
            Assert.Equal(5, GameManager.Instance.World.Entities.list.OfType<EntityItem>().Single().itemStack.count);

            // Puts a wood stack back in the slot so Recipes has an ingredient. The opened list is
            // expected to show only the stone axe.
            slots[2].ItemStack = LocalGame.Stack("resourceWood", 1);
            LocalGame.Press<ItemActionEntryRecipes>(list);
            Assert.True(LocalPlayerUI.primaryUI.windowManager.IsWindowOpen("recipes"));
            Assert.Equal(new[] { "meleeToolStoneAxe" }, recipes.CurrentRecipes.Select(_r => _r.GetName()));
        }
        finally
        {
            Logger.Main.LogCallbacks -= Capture;
            LocalGame.Stop();
        }
    }

    [Fact]
    public void QuestNoteReadFromTheBackpackGivesItsQuestOnceWhenAccepted()
    {
        Logger.Main.LogCallbacks += Capture;
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            player.bag.SetSlot(0, LocalGame.Stack("questNoteFirstSteps", 1));
            XUiController group = LocalGame.Group<XUiController>("questOfferWindowGroup");
            // Builds the offer window and its accept button inside the group, then registers the
            // group so using the note can open it.
            XUiC_QuestOfferWindow offer = LocalGame.Add<XUiC_QuestOfferWindow>(group.GetChildById("window"), "questOffer");
            XUiV_Button accept = LocalGame.Add<XUiController, XUiV_Button>(offer, "btnAccept");
            LocalGame.Xui.AddWindowGroup(group.WindowGroup);
            XUiC_ItemStack[] slots;
            XUiC_ItemActionList list = LocalGame.OpenBackpack(out slots);
            list.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Item, slots[0]);

            // Using the note locks the slot and opens the offer. Accepting starts
            // quest_firstSteps, consumes the note, unlocks the slot and closes the window.
            LocalGame.Press<ItemActionEntryUse>(list);
            Assert.True(slots[0].QuestLock && LocalPlayerUI.primaryUI.windowManager.IsWindowOpen("questOfferWindowGroup"));
            LocalGame.Press(accept);
            Assert.Equal("quest_firstSteps", player.QuestJournal.quests.Single(_q => _q.Active).ID);
            Assert.True(player.bag.GetSlots()[0].IsEmpty());
            Assert.False(slots[0].QuestLock || LocalPlayerUI.primaryUI.windowManager.IsWindowOpen("questOfferWindowGroup"));
            RunFramesUntil(() => !LocalGame.Xui.isUsingItemActionEntryUse);

            // A second copy of the note is refused with a tooltip, because the quest is already in
            // the journal, and the journal keeps its single quest.
            slots[0].ItemStack = LocalGame.Stack("questNoteFirstSteps", 1);
            list.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Item, slots[0]);
            LocalGame.Press<ItemActionEntryUse>(list);
            Assert.True(Logged("Tooltip: xuiQuestAlreadyCompleted"));
            Assert.Single(player.QuestJournal.quests);
        }
        finally
        {
            Logger.Main.LogCallbacks -= Capture;
            LocalGame.Stop();
        }
    }

    [Fact]
    public void RecipeActionsCraftTheCountFromTheBackpackAndMarkFavourites()
    {
        Logger.Main.LogCallbacks += Capture;
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            player.bag.SetSlot(0, LocalGame.Stack("resourceWood", 4));
            player.bag.SetSlot(1, LocalGame.Stack("resourceRockSmall", 6));
            XUiC_CraftingWindowGroup crafting = LocalGame.Group<XUiC_CraftingWindowGroup>("crafting");
            XUiC_RecipeList recipes = LocalGame.Add<XUiC_RecipeList>(crafting, "recipes");
            XUiC_RecipeEntry entry = LocalGame.Add<XUiC_RecipeEntry>(recipes, "entry");
            LocalGame.Add<XUiController, XUiV_Sprite>(entry, "background");
            // The craft count of 2 is what the Craft action uses.
            LocalGame.Add<XUiC_RecipeCraftCount>(crafting, "count").Count = 2;
            XUiC_ItemActionList list = LocalGame.Add<XUiC_ItemActionList>(crafting, "actions");
            LocalGame.Add<XUiC_ItemActionEntry, XUiV_Button>(list, "action0");
            LocalGame.Add<XUiC_ItemActionEntry, XUiV_Button>(list, "action1");
            LocalGame.Open(crafting);
            recipes.SetRecipeDataByIngredientStack(ItemStack.Empty);
            list.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Crafting, entry);

            // Crafting 2 axes queues a single job and takes all the wood and rock from the
            // inventory at once.
            LocalGame.Press<ItemActionEntryCraft>(list);
            Assert.Single(crafting.Queue);
            Assert.Equal(0, Count("resourceWood") + Count("resourceRockSmall"));
            // Frames run until both axes arrive. A second craft then lacks ingredients and is
            // refused, leaving the queue empty.
            RunFramesUntil(() => Count("meleeToolStoneAxe") == 2);
            list.RefreshActionList();
            LocalGame.Press<ItemActionEntryCraft>(list);
            Assert.True(Logged("Tooltip: xuiRecipeIngredientsInvalid"));
            Assert.Empty(crafting.Queue);

            // Favourite marks the recipe in CraftingManager.
            LocalGame.Press<ItemActionEntryFavorite>(list);
            Assert.True(CraftingManager.IsFavoriteRecipe(entry.Recipe));
        }
        finally
        {
            Logger.Main.LogCallbacks -= Capture;
            LocalGame.Stop();
        }
    }

    [Fact]
    public void TraderActionsBuyMarkPricesAndRentWithTheirDenials()
    {
        Logger.Main.LogCallbacks += Capture;
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            XUi xui = LocalGame.Xui;
            // The player starts with 100 coins, and the machine stocks 5 canned beef.
            player.bag.SetSlot(0, LocalGame.Stack("casinoCoin", 100));
            TileEntityVendingMachine machine = new TileEntityVendingMachine(null);
            machine.TraderData.TraderID = 2;
            machine.TraderData.PrimaryInventory.Add(LocalGame.Stack("foodCanBeef", 5));
            xui.Trader.TraderTileEntity = machine;
            xui.Trader.Trader = machine.TraderData;
            XUiC_TradingWindow group = LocalGame.Group<XUiC_TradingWindow>(XUiC_TradingWindow.ID);
            xui.Trader.TraderWindowGroup = group;
            XUiC_TraderWindow window = LocalGame.Add<XUiC_TraderWindow>(group, "stock");
            XUiC_TraderItemEntry entry = LocalGame.Add<XUiC_TraderItemEntry>(window, "item0");
            XUiC_ItemInfoWindow info = LocalGame.Add<XUiC_ItemInfoWindow>(group, "info");
            LocalGame.Add<XUiController, XUiV_Sprite>(info, "itemIconBacker");
            LocalGame.Add<XUiController, XUiV_Sprite>(info, "nameIcon");
            // The info window needs these labels, sprites and lists before SetItemInfo can fill
            // it.
            foreach (string label in new[] { "itemName", "itemType", "timeLeft", "expMultiplier" })
            {
                LocalGame.Add<XUiController, XUiV_Label>(info, label);
            }
            LocalGame.Add<XUiC_ItemActionList>(info, "itemActions");
            XUiC_ItemActionList trading = LocalGame.Add<XUiC_ItemActionList>(info, "itemActionsTrading");
            for (int i = 0; i < 3; i++)
            {
                LocalGame.Add<XUiC_ItemActionEntry, XUiV_Button>(trading, "action" + i);
            }
            LocalGame.Add<XUiC_PartList>(info, "part_list");
            LocalGame.Add<XUiC_Counter>(info, "counter");
            LocalGame.Open(group);
            window.RefreshTraderItems();
            entry.InfoWindow = info;
            info.SetItemInfo(entry);

            // For a machine the player does not own, the item offers only Purchase.
            Assert.Equal(new[] { typeof(ItemActionEntryPurchase) }, trading.ItemActionEntries.Select(_e => _e.GetType()));
            // Buying one beef takes 30 coins (100 to 70), gives the machine 30 and drops its stock
            // from 5 to 4.
            LocalGame.Press<ItemActionEntryPurchase>(trading);
            Assert.Equal(70, Count("casinoCoin"));
            Assert.Equal(1, Count("foodCanBeef"));
            Assert.Equal(30, machine.TraderData.AvailableMoney);
            Assert.Equal(4, machine.TraderData.PrimaryInventory[0].count);

            // 70 minus 65 leaves 5 coins, below the price of 30, so Purchase turns disabled after
            // the refresh.
            xui.PlayerInventory.RemoveItem(LocalGame.Stack("casinoCoin", 65));
            trading.RefreshActionList();
            Assert.False(trading.ItemActionEntries[0].Enabled);
            ItemStack[] all = xui.PlayerInventory.GetAllItemStacks();
            // Fills every empty stack with rocks, so the bought item has nowhere to go. The
            // purchase is then refused with the inventory-full tooltip, and the stock stays at 4.
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i].IsEmpty())
                {
                    xui.PlayerInventory.AddItem(LocalGame.Stack("resourceRockSmall", 500));
                }
            }
            xui.PlayerInventory.AddItem(LocalGame.Stack("casinoCoin", 95));
            xui.PlayerInventory.AddItem(LocalGame.Stack("foodCanBeef", 9));
            trading.RefreshActionList();
            LocalGame.Press<ItemActionEntryPurchase>(trading);
            Assert.True(Logged("Tooltip: xuiTraderInventoryFull"));
            Assert.Equal(4, machine.TraderData.PrimaryInventory[0].count);

            // As owner, the player gets Markup and Markdown. One markup lifts the price of one
            // beef from the 30 paid earlier to 36, and two markdowns take the markup index down to
            // -1.
            machine.SetOwner(GamePrefs.GetString(EnumGamePrefs.PlayerId));
            info.SetItemInfo(entry);
            LocalGame.Press<ItemActionEntryMarkup>(trading);
            Assert.Equal(36, XUiM_Trader.GetBuyPrice(xui, ItemClass.GetItem("foodCanBeef"), 1, null, 0));
            LocalGame.Press<ItemActionEntryMarkdown>(trading);
            LocalGame.Press<ItemActionEntryMarkdown>(trading);
            Assert.Equal(-1, machine.TraderData.GetMarkupByIndex(0));

            // A second, unrented machine with the VendingRent service tests leasing.
            TileEntityVendingMachine rental = new TileEntityVendingMachine(null);
            rental.TraderData.TraderID = 2;
            xui.Trader.TraderTileEntity = rental;
            trading.SetServiceActionList(new InGameService { ServiceType = InGameService.InGameServiceTypes.VendingRent }, window);
            xui.PlayerInventory.RemoveItem(LocalGame.Stack("casinoCoin", 50));
            trading.RefreshActionList();
            // With 50 coins taken away, renting is refused with a tooltip. With them returned,
            // renting spends every remaining coin, allows the player on the machine and makes
            // CanRent report AlreadyRented.
            LocalGame.Press<ServiceActionEntryRent>(trading);
            Assert.True(Logged("Tooltip: ttYouCantAffordToLease"));
            xui.PlayerInventory.AddItem(LocalGame.Stack("casinoCoin", 50));
            trading.RefreshActionList();
            LocalGame.Press<ServiceActionEntryRent>(trading);
            Assert.Equal(0, Count("casinoCoin"));
            Assert.True(rental.IsUserAllowed(GamePrefs.GetString(EnumGamePrefs.PlayerId)));
            Assert.Equal(TileEntityVendingMachine.RentResult.AlreadyRented, rental.CanRent());
            // Advances the clock by one day before reading the rent time left from the service
            // stats.
            GameManager.Instance.World.worldTime += GameUtils.TicksPerDay;
            Assert.EndsWith("lblRentTimeLeft 2xuiStatModifierTimeHours  \n", XUiM_InGameService.GetServiceStats(xui, new InGameService { ServiceType = InGameService.InGameServiceTypes.VendingRent }));
        }
        finally
        {
            Logger.Main.LogCallbacks -= Capture;
            LocalGame.Stop();
        }
    }

    [Fact]
    public void SkillActionBuysTheSelectedLevelOnlyWithEnoughPoints()
    {
        Logger.Main.LogCallbacks += Capture;
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            XUiC_SkillInfoWindow info = LocalGame.Group<XUiC_SkillInfoWindow>("skills");
            LocalGame.Add<XUiController, XUiV_Label>(info, "levelLabel");
            LocalGame.Add<XUiController, XUiV_Button>(info, "btnIncrement");
            LocalGame.Add<XUiController, XUiV_Button>(info, "btnDecrement");
            XUiC_ItemActionList list = LocalGame.Add<XUiC_ItemActionList>(info, "actions");
            LocalGame.Add<XUiC_ItemActionEntry, XUiV_Button>(list, "action0");
            LocalGame.Open(info);
            // Mining starts at level 0 with no skill points, so buying is refused with a tooltip.
            // With 1 point, the purchase raises the level to 1 and spends the point.
            Skill mining = player.Skills.GetSkillByName("Mining");
            info.CurrentSkill = mining;
            LocalGame.Press<SkillActionEntryPurchase>(list);
            Assert.True(Logged("Tooltip: purchaseEnoughIntellect"));
            Assert.Equal(0, mining.Level);
            player.SkillPoints = 1;
            list.RefreshActionList();
            LocalGame.Press<SkillActionEntryPurchase>(list);
            Assert.Equal(1, mining.Level);
            Assert.Equal(0, player.SkillPoints);
        }
        finally
        {
            Logger.Main.LogCallbacks -= Capture;
            LocalGame.Stop();
        }
    }
}
