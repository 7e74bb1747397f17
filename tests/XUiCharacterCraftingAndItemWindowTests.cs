/*
 * Tests of the player's XUi windows, each built in code and exercised inside a running local game.
 * Every test goes through InLocalGame, which starts the game, hands the test its local player, and
 * stops the game afterwards. A test builds the window groups it needs by adding controllers and
 * views under named parents, opens them, then presses views, runs engine frames and checks labels,
 * stacks and player state. Shared builders such as DragAndDrop, ItemInfo, Crafting, Frame,
 * EquipmentGrid, CombineGrid, Compass and Creative set up the view trees. Log text goes into one
 * static list for as long as a test runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The player's XUi windows, built as the loader would (their controllers in code) and driven in the local game.</summary>
public class XUiCharacterCraftingAndItemWindowTests
{
    /// <summary>
    /// Log text from every test run, shared by all tests. It is never cleared, so lines from
    /// earlier tests stay in it, and the combine test can only check that some line matches. Both
    /// the writer and the reader lock the list itself.
    /// </summary>
    private static readonly List<string> log = new List<string>();

    /// <summary>
    /// Fits the LogCallbacks delegate. Only the message text is kept; the stack trace and log type
    /// are dropped.
    /// </summary>
    private static void Capture(string _text, string _trace, LogType _type)
    {
        lock (log)
        {
            log.Add(_text);
        }
    }

    /// <summary>Runs the test in the local game, with the log captured, and stops the game after it.</summary>
    private static void InLocalGame(System.Action<EntityPlayerLocal> _test)
    {
        // The capture is hooked before the game starts, so messages written during startup are
        // recorded too.
        Logger.Main.LogCallbacks += Capture;
        try
        {
            // The player returned by LocalGame.Start() is the one each test uses for its bag,
            // equipment, buffs and skills.
            _test(LocalGame.Start());
        }
        finally
        {
            // Unhooking here keeps later tests from appending to the shared log after this game
            // has stopped.
            Logger.Main.LogCallbacks -= Capture;
            // Put back even when a test fails. The storage-box test raises the time scale to 10,
            // and a failing assert there would otherwise leave it raised.
            Time.timeScale = 1f;
            // Creative sets this flag, so it is cleared here after every test, whether or not that
            // test used it.
            GameStats.Set(EnumGameStats.IsCreativeMenuEnabled, false);
            LocalGame.Stop();
        }
    }

    /// <summary>
    /// Adds a label with the given id under the parent. With a binding such as "{buffname}", a
    /// BindingInfo ties the label's "text" attribute to that expression so the owning controller
    /// fills it in. The new BindingInfo is not stored; only its construction is used. Without a
    /// binding the label is just a view the controller looks up by id.
    /// </summary>
    private static XUiV_Label Label(XUiController _parent, string _id, string _binding = null)
    {
        XUiV_Label label = LocalGame.Add<XUiController, XUiV_Label>(_parent, _id);
        if (_binding != null)
        {
            new BindingInfo(label, "text", _binding);
        }
        return label;
    }

    /// <summary>
    /// Adds a button view with the given id under the parent. Tests press it with LocalGame.Press
    /// and read its Selected or Enabled state.
    /// </summary>
    private static XUiV_Button Button(XUiController _parent, string _id)
    {
        return LocalGame.Add<XUiController, XUiV_Button>(_parent, _id);
    }

    /// <summary>
    /// Runs the given number of engine frames, one at a time. A count of zero or less runs none.
    /// </summary>
    private static void Frames(int _count)
    {
        for (int i = 0; i < _count; i++)
        {
            EngineLoop.RunFrame();
        }
    }

    /// <summary>The dragged stack's window, as the UI's drag and drop.</summary>
    private static XUiC_DragAndDropWindow DragAndDrop()
    {
        // The group holding the drag window; it is opened below once the window and its child
        // stack exist.
        XUiController group = LocalGame.Group<XUiController>("dragAndDrop");
        XUiC_DragAndDropWindow drag = (XUiC_DragAndDropWindow)LocalGame.Add<XUiC_DragAndDropWindow, XUiV_Window>(group, "drag").Controller;
        // The anchor attribute is parsed with the group passed as the parent.
        drag.ViewComponent.ParseAttribute("anchor", "CenterCenter", group);
        // The item stack named "stack" is the child the drag window uses to show the carried
        // stack.
        LocalGame.Add<XUiC_ItemStack>(drag, "stack");
        // Registering the window on the XUi makes it the drag-and-drop window for the whole UI.
        // Every test that presses stacks with a CurrentStack set calls this helper first.
        LocalGame.Xui.dragAndDrop = drag;
        LocalGame.Open(group);
        // Set only after the group is open.
        drag.InMenu = true;
        return drag;
    }

    /// <summary>An item info window with the views it looks up.</summary>
    private static XUiC_ItemInfoWindow ItemInfo(XUiController _parent, string _id)
    {
        // Adds every child the item info window looks up by id: two sprites, four labels, two
        // action lists, a part list and a counter. The windows that embed an item info panel reuse
        // this helper.
        XUiC_ItemInfoWindow info = LocalGame.Add<XUiC_ItemInfoWindow>(_parent, _id);
        LocalGame.Add<XUiController, XUiV_Sprite>(info, "itemIconBacker");
        LocalGame.Add<XUiController, XUiV_Sprite>(info, "nameIcon");
        foreach (string label in new[] { "itemName", "itemType", "timeLeft", "expMultiplier" })
        {
            Label(info, label);
        }
        LocalGame.Add<XUiC_ItemActionList>(info, "itemActions");
        LocalGame.Add<XUiC_ItemActionList>(info, "itemActionsTrading");
        LocalGame.Add<XUiC_PartList>(info, "part_list");
        LocalGame.Add<XUiC_Counter>(info, "counter");
        return info;
    }

    [Fact]
    public void SelectingAnActiveBuffShowsItsNameCuresHeldAndCausesNotHeld()
    {
        InLocalGame(player =>
        {
            // One can of beef in bag slot 0. This is the held amount behind the "1" the cure label
            // is expected to show.
            player.bag.SetSlot(0, LocalGame.Stack("foodCanBeef", 1));
            // The stats group holds a plain info window and an item info window. Registering it
            // with AddWindowGroup lets the character sheet show the stats window when no buff is
            // selected.
            XUiController stats = LocalGame.Group<XUiController>("windowStats");
            XUiC_InfoWindow statsWindow = LocalGame.Add<XUiC_InfoWindow>(stats, "statsWindow");
            ItemInfo(stats, "winItemInfoWindow");
            LocalGame.Xui.AddWindowGroup(stats.WindowGroup);
            XUiC_CharacterSheetWindowGroup sheet = LocalGame.Group<XUiC_CharacterSheetWindowGroup>("character");
            XUiC_ActiveBuffList buffs = LocalGame.Add<XUiC_ActiveBuffList>(sheet, "buffs");
            // Only one buff entry exists, so pressing buff0 selects whichever buff the list puts
            // first.
            XUiV_Button buffEntry = LocalGame.Add<XUiC_ActiveBuffEntry, XUiV_Button>(buffs, "buff0");
            XUiC_BuffInfoWindow info = LocalGame.Add<XUiC_BuffInfoWindow>(sheet, "buffInfo");
            XUiV_Label name = Label(info, "buffName", "{buffname}");
            LocalGame.Add<XUiC_ItemActionList>(info, "actionList");
            XUiC_BuffItemList items = LocalGame.Add<XUiC_BuffItemList>(info, "items");
            // Each item entry carries an amount label bound to "{cure} {amount}". The first entry
            // is expected to list a cure with its held count.
            XUiV_Label cure = Label(LocalGame.Add<XUiC_BuffItemEntry>(items, "item0"), "amount0", "{cure} {amount}");
            XUiC_BuffItemEntry causeEntry = LocalGame.Add<XUiC_BuffItemEntry>(items, "item1");
            // The colour format used when too few items are held. It is parsed on the causes
            // entry, and its text is expected to show the zero count wrapped in this format.
            causeEntry.ParseAttribute("cost_color_not_enough", "[ff0000]{0}", items);
            XUiV_Label cause = Label(causeEntry, "amount1", "{cure} {amount}");

            // Without buffs the sheet's first selection is none: the stats window shows instead.
            LocalGame.Open(sheet);
            Frames(1);
            Assert.True(statsWindow.ViewComponent.IsVisible);
            // Opening the sheet also opens the player's equipment window.
            Assert.True(LocalGame.Xui.PlayerEquipment.IsOpen);

            // A buff that is no MultiBuff is active beside one whose class has overrides.
            MultiBuff buff = new MultiBuff(MultiBuffClass.FindClass("infection"));
            buff.MultiBuffClass.Descriptor.Overrides = new List<string> { "bleeding" };
            // A plain Buff goes in ahead of the MultiBuff. The list has to get past it: after the
            // press, buff0 is expected to show the infection.
            player.Stats.Buffs.Add(new Buff());
            player.Stats.Buffs.Add(buff);
            // A UI notification pointing at the same MultiBuff, added after both buffs.
            player.Stats.Notifications.Add(new EntityUINotification { Buff = buff });
            Frames(1);
            LocalGame.Press(buffEntry);
            Frames(1);
            Assert.True(((XUiC_ActiveBuffEntry)buffEntry.Controller).Selected);
            Assert.Equal("Infection", name.Label.text);
            // The bag holds one cure (the can from slot 0), so the cure line reads "1" after its
            // key.
            Assert.Equal("$ITEM_BUFFCURE 1", cure.Label.text);
            // Nothing held causes the buff, so the amount is 0 and is wrapped in the not-enough
            // colour format set on item1.
            Assert.Equal("$ITEM_BUFFCAUSES [ff0000]0", cause.Label.text);
        });
    }

    /// <summary>A crafting window group: categories, recipe list, header, recipe details with ingredients.</summary>
    private class Crafting
    {
        /// <summary>
        /// The crafting group, opened at the end of the constructor.
        /// </summary>
        public XUiC_CraftingWindowGroup Group;
        public XUiC_CategoryList Categories;
        /// <summary>
        /// Category tab buttons in order: index 0 is "Tools", index 1 is "Food".
        /// </summary>
        public XUiV_Button[] Tabs = new XUiV_Button[2];
        public XUiC_RecipeList Recipes;
        /// <summary>
        /// The two recipe entry buttons. Each one's controller holds the recipe shown in that row,
        /// or null for an empty row.
        /// </summary>
        public XUiV_Button[] Entries = new XUiV_Button[2];
        public XUiV_Label Category;
        public XUiV_Label Page;
        public XUiV_Label Unlocked;
        public XUiV_Label Name;
        public XUiV_Label Time;
        /// <summary>
        /// The ingredient line labels, one per ingredient entry, in list order.
        /// </summary>
        public XUiV_Label[] Ingredients = new XUiV_Label[2];

        /// <summary>
        /// Builds the whole crafting window in the order the controllers look up their children,
        /// opens it, and loads recipes into the list. Each test creates its own instance after the
        /// game has started.
        /// </summary>
        public Crafting()
        {
            this.Group = LocalGame.Group<XUiC_CraftingWindowGroup>("crafting");
            // The list header holds the categories, the recipe list and the header labels.
            XUiC_CraftingListInfo header = LocalGame.Add<XUiC_CraftingListInfo>(this.Group, "listInfo");
            // The category list is added with a rect view; its controller is kept so tests can
            // read the selected category.
            this.Categories = (XUiC_CategoryList)LocalGame.Add<XUiC_CategoryList, XUiV_Rect>(header, "categories").Controller;
            string[] names = { "Tools", "Food" };
            for (int i = 0; i < 2; i++)
            {
                XUiC_CategoryEntry tab = LocalGame.Add<XUiC_CategoryEntry>(this.Categories, "tab" + i);
                this.Tabs[i] = Button(tab, "icoCategory");
                // Both the internal and the display name are the same word. The header label is
                // expected to show it after the tab is pressed.
                tab.CategoryName = tab.CategoryDisplayName = names[i];
                // The sprite name is built from the category name, for example
                // "ui_game_symbol_Tools".
                tab.SpriteName = "ui_game_symbol_" + names[i];
            }
            this.Recipes = LocalGame.Add<XUiC_RecipeList>(header, "recipes");
            for (int i = 0; i < 2; i++)
            {
                this.Entries[i] = LocalGame.Add<XUiC_RecipeEntry, XUiV_Button>(this.Recipes, "entry" + i);
                // Each recipe entry gets a "background" sprite child.
                LocalGame.Add<XUiController, XUiV_Sprite>(this.Entries[i].Controller, "background");
            }
            this.Category = Label(header, "category");
            LocalGame.Add<XUiController, XUiV_Sprite>(header, "icon");
            this.Page = Label(header, "pageNumber");
            this.Unlocked = Label(header, "recipesUnlocked");

            // The craft-info group, with a plain info window and an item info window, is
            // registered before the crafting info window is added.
            XUiController craftInfo = LocalGame.Group<XUiController>("itemActionEntryCraftInfo");
            LocalGame.Add<XUiC_InfoWindow>(craftInfo, "entityDescriptionInfo");
            ItemInfo(craftInfo, "itemInfo");
            LocalGame.Xui.AddWindowGroup(craftInfo.WindowGroup);
            XUiC_CraftingInfoWindow info = LocalGame.Add<XUiC_CraftingInfoWindow>(this.Group, "info");
            LocalGame.Add<XUiController, XUiV_Sprite>(info, "icon");
            LocalGame.Add<XUiController, XUiV_Sprite>(info, "category");
            Label(info, "description");
            this.Name = Label(info, "name", "{label}");
            this.Time = Label(info, "timer", "{itemtime}");
            LocalGame.Add<XUiController>(info, "craftingtools");
            LocalGame.Add<XUiController, XUiV_Sprite>(info, "WsToolName");
            Label(info, "ToolName");
            LocalGame.Add<XUiC_ItemActionList>(info, "itemActions");
            // The craft count is 1, so the ingredient lines show the amounts needed for a single
            // craft, such as the "/2" and "/3" in the recipe test.
            LocalGame.Add<XUiC_RecipeCraftCount>(info, "count").Count = 1;
            XUiC_IngredientList ingredients = LocalGame.Add<XUiC_IngredientList>(info, "ingredients");
            for (int i = 0; i < 2; i++)
            {
                // Each line joins the ingredient name with the stored and needed counts, for
                // example "resourceWood 1/2" when one wood is held and two are needed.
                this.Ingredients[i] = Label(LocalGame.Add<XUiC_IngredientEntry>(ingredients, "ingredient" + i), "line", "{ingredientname} {itemcontrols-storeditemcount}/{itemcontrols-needitemcount}");
            }
            // The group is opened before the list is filled.
            LocalGame.Open(this.Group);
            // Loads the recipe list with an empty ingredient stack. The category test expects both
            // entries to be filled right after construction.
            this.Recipes.SetRecipeDataByIngredientStack(ItemStack.Empty);
        }

        /// <summary>
        /// Names of the recipes in the two entries, in entry order, with empty entries left out.
        /// The array never has more than two names.
        /// </summary>
        public string[] Shown
        {
            get
            {
                return this.Entries.Select(_e => ((XUiC_RecipeEntry)_e.Controller).Recipe).Where(_r => _r != null).Select(_r => _r.GetName()).ToArray();
            }
        }
    }

    [Fact]
    public void ACategoryTabShowsItsRecipesAndNamesTheCategoryInTheHeader()
    {
        InLocalGame(player =>
        {
            Crafting crafting = new Crafting();
            // Before any tab is pressed, both entries hold a recipe.
            Assert.Equal(2, crafting.Shown.Length);
            LocalGame.Press(crafting.Tabs[0]);
            Frames(1);
            Assert.Equal("Tools", crafting.Categories.GetCategory());
            Assert.True(crafting.Tabs[0].Selected);
            // After the Tools tab is pressed, only the stone axe is left.
            Assert.Equal(new[] { "meleeToolStoneAxe" }, crafting.Shown);
            Assert.Equal("Tools", crafting.Category.Text);
        });
    }

    [Fact]
    public void TheRecipeListHeaderCountsUnlockedRecipesAndShowsThePage()
    {
        InLocalGame(player =>
        {
            Crafting crafting = new Crafting();
            // Locks one recipe, so the unlocked count in the header has something to change.
            CraftingManager.LockRecipe("terrStone", true);
            // Pages are counted from zero, so page 1 is shown as "2".
            crafting.Recipes.Page = 1;
            Frames(1);
            Assert.Equal("2", crafting.Page.Text);
            // With one recipe locked the pair reads "2/1". Unlocking it changes it to "3/0": the
            // left number goes up by one and the right goes down by one.
            Assert.Equal("2/1", crafting.Unlocked.Text);
            CraftingManager.LockRecipe("terrStone", false);
            Frames(1);
            Assert.Equal("3/0", crafting.Unlocked.Text);
        });
    }

    [Fact]
    public void PressingARecipeShowsItsNameCraftTimeAndIngredientsHeld()
    {
        InLocalGame(player =>
        {
            // One wood is held, so the axe's wood line is expected to show "1/2".
            player.bag.SetSlot(0, LocalGame.Stack("resourceWood", 1));
            Crafting crafting = new Crafting();
            // Picks the entry holding the stone axe by its recipe name instead of by its position
            // in the list.
            LocalGame.Press(crafting.Entries.First(_e => ((XUiC_RecipeEntry)_e.Controller).Recipe.GetName() == "meleeToolStoneAxe"));
            // Two frames are run before the detail labels are read.
            Frames(2);
            Assert.Equal("MELEETOOLSTONEAXE", crafting.Name.Text);
            Assert.Equal("00 01", crafting.Time.Text);
            // Ingredient lines follow the recipe's ingredient order. No small rocks are held, so
            // the second line's held count is 0.
            Assert.Equal(new[] { "resourceWood 1/2", "resourceRockSmall 0/3" }, crafting.Ingredients.Select(_l => _l.Text));
        });
    }

    /// <summary>The character frame with the labels it looks up.</summary>
    private static XUiC_CharacterFrameWindow Frame(XUiController _group, out XUiV_Label _name, out XUiV_Label _concussive, out XUiV_Button _preview)
    {
        // Adds the frame and every child it looks up. The name, the concussive label and the
        // preview button are returned through out parameters; the other resistance labels are only
        // created.
        XUiC_CharacterFrameWindow frame = LocalGame.Add<XUiC_CharacterFrameWindow>(_group, "frame");
        _preview = Button(frame, "characterPreview");
        Label(frame, "itemLevel");
        _name = Label(frame, "itemName");
        LocalGame.Add<XUiController, XUiV_Texture>(frame, "characterPreviewTexture");
        _concussive = Label(frame, "text-concussive");
        foreach (string id in new[] { "text-puncture", "text-radiant", "text-moldy", "text-insulation", "text-fireproof", "text-electrical" })
        {
            Label(frame, id);
        }
        return frame;
    }

    [Fact]
    public void TheCharacterSheetShowsThePlayerAndEquipsTheItemDroppedOnThePreview()
    {
        InLocalGame(player =>
        {
            // The selector is added to the group named by XUiC_WindowSelector.ID. Init runs only
            // after its "character" tab button exists.
            XUiC_WindowSelector selector = LocalGame.Add<XUiC_WindowSelector>(LocalGame.Xui.FindWindowGroupByName(XUiC_WindowSelector.ID), "selector");
            XUiV_Button tab = Button(selector, "character");
            selector.Init();
            XUiC_DragAndDropWindow drag = DragAndDrop();
            XUiC_CharacterSheetWindowGroup sheet = LocalGame.Group<XUiC_CharacterSheetWindowGroup>("character");
            XUiV_Label name;
            XUiV_Label concussive;
            XUiV_Button preview;
            Frame(sheet, out name, out concussive, out preview);
            LocalGame.Open(sheet);
            Frames(1);
            GUIWindowManager windows = LocalPlayerUI.primaryUI.windowManager;
            // Opening the sheet is expected to open the window selector and the backpack as well.
            Assert.True(windows.IsWindowOpen("character") && windows.IsWindowOpen(XUiC_WindowSelector.ID) && windows.IsWindowOpen("backpack"));
            Assert.True(tab.Selected);
            Assert.Equal(player.EntityName.ToUpper(), name.Text);
            // The concussive resistance is "0%" with nothing worn, then "5%" once the shirt is on.
            Assert.Equal("0%", concussive.Text);

            drag.CurrentStack = LocalGame.Stack("apparelShirt", 1);
            // Pressing the preview with a shirt in the drag slot puts the shirt on. The drag slot
            // empties and the shirt turns up at the equipment index checked below.
            LocalGame.Press(preview);
            Frames(1);
            Assert.True(drag.CurrentStack.IsEmpty());
            Assert.Equal("apparelShirt", player.equipment.GetSlotItem(Equipment.GetSlotIndex(3, 1)).ItemClass.GetItemName());
            Assert.Equal("5%", concussive.Text);
        });
    }

    /// <summary>The worn-equipment grid: ten stacks, one a body slot.</summary>
    private static XUiC_EquipmentStackGrid EquipmentGrid(XUiController _group, out XUiV_Button[] _stacks)
    {
        // Adds ten equipment stack buttons named slot0 to slot9. Tests index into them by casting
        // EquipmentSlots values to int.
        XUiC_EquipmentStackGrid grid = LocalGame.Add<XUiC_EquipmentStackGrid>(_group, "equipment");
        _stacks = new XUiV_Button[10];
        for (int i = 0; i < _stacks.Length; i++)
        {
            _stacks[i] = LocalGame.Add<XUiC_EquipmentStack, XUiV_Button>(grid, "slot" + i);
        }
        return grid;
    }

    [Fact]
    public void TheEquipmentGridShowsWornItemsAndWearsTheStackDroppedInASlot()
    {
        InLocalGame(player =>
        {
            XUiC_DragAndDropWindow drag = DragAndDrop();
            XUiC_CharacterSheetWindowGroup sheet = LocalGame.Group<XUiC_CharacterSheetWindowGroup>("character");
            XUiV_Label name;
            XUiV_Label concussive;
            XUiV_Button preview;
            Frame(sheet, out name, out concussive, out preview);
            XUiV_Button[] stacks;
            XUiC_EquipmentStackGrid grid = EquipmentGrid(sheet, out stacks);
            // Armour is put in the chest slot before the sheet opens, so the grid shows it from
            // the first frame.
            player.equipment.SetSlotItem(Equipment.GetSlotIndex(3, 2), ItemClass.GetItem("armorChest"), true);
            LocalGame.Open(sheet);
            Frames(1);
            XUiC_EquipmentStack chest = (XUiC_EquipmentStack)stacks[(int)EquipmentSlots.ChestArmor].Controller;
            XUiC_EquipmentStack shirt = (XUiC_EquipmentStack)stacks[(int)EquipmentSlots.Shirt].Controller;
            Assert.Equal("armorChest", chest.ItemValue.ItemClass.GetItemName());
            Assert.True(shirt.ItemStack.IsEmpty());

            // A stack that is not worn there stays dragged; a shirt goes on in the shirt slot.
            drag.CurrentStack = LocalGame.Stack("apparelShirt", 1);
            LocalGame.Press(chest.ViewComponent);
            // A shirt dropped on the chest-armour slot is not worn; it stays in the drag slot, and
            // the armour stays where it is.
            Assert.Equal("apparelShirt", drag.CurrentStack.itemValue.ItemClass.GetItemName());
            LocalGame.Press(shirt.ViewComponent);
            Assert.True(drag.CurrentStack.IsEmpty());
            // The same equipment index that the character sheet test reads back for the shirt.
            Assert.Equal("apparelShirt", player.equipment.GetSlotItem(Equipment.GetSlotIndex(3, 1)).ItemClass.GetItemName());
            // Hovering the shirt's slot is followed by the check that the frame's concussive label
            // reads "5%".
            shirt.Hovered(true);
            Assert.Equal("5%", concussive.Text);

            // Taking the armour off empties its slot.
            LocalGame.Press(chest.ViewComponent);
            Assert.Equal("armorChest", drag.CurrentStack.itemValue.ItemClass.GetItemName());
            Assert.True(player.equipment.GetSlotItem(Equipment.GetSlotIndex(3, 2)).IsEmpty());
        });
    }

    [Fact]
    public void TheEquipmentGridKeepsOneStackPerSlotAcrossRefreshes()
    {
        InLocalGame(player =>
        {
            XUiC_CharacterSheetWindowGroup sheet = LocalGame.Group<XUiC_CharacterSheetWindowGroup>("character");
            XUiV_Button[] stacks;
            XUiC_EquipmentStackGrid grid = EquipmentGrid(sheet, out stacks);
            LocalGame.Open(sheet);
            for (int i = 0; i < 3; i++)
            {
                // Three refreshes with a frame after each. The grid is expected to still report
                // exactly its ten slots, not a new set per refresh.
                LocalGame.Xui.PlayerEquipment.RefreshEquipment();
                Frames(1);
            }
            Assert.Equal(10, grid.GetSlots().Length);
        });
    }

    [Fact]
    public void TheLayerSelectorStepsThroughTheFourLayersBothWays()
    {
        InLocalGame(player =>
        {
            XUiController group = LocalGame.Group<XUiController>("layers");
            XUiC_LayerSelector selector = LocalGame.Add<XUiC_LayerSelector>(group, "selector");
            XUiV_Label value = Label(selector, "currentValue");
            XUiV_Button back = Button(selector, "btnBack");
            XUiV_Button forward = Button(selector, "btnForward");
            List<int> layers = new List<int>();
            // The method group adds each layer value the selector reports, in order, to the list.
            selector.OnSelectedLayerChanged += layers.Add;
            LocalGame.Open(group);
            Assert.Equal("Base", value.Text);
            // Back from "Base" wraps around to "Outer".
            LocalGame.Press(back);
            Assert.Equal("Outer", value.Text);
            LocalGame.Press(forward);
            LocalGame.Press(forward);
            Assert.Equal("Clothes", value.Text);
            // Three changes were reported in order: back to layer 3 ("Outer"), forward to 0
            // ("Base"), forward to 1 ("Clothes"). So the layers run 0 to 3 and stepping wraps at
            // both ends.
            Assert.Equal(new[] { 3, 0, 1 }, layers);
        });
    }

    [Fact]
    public void TheColourPickerShowsTheColourSetAndSamplesThePixelPressedOn()
    {
        InLocalGame(player =>
        {
            XUiController group = LocalGame.Group<XUiController>("colours");
            XUiC_ColorPicker picker = LocalGame.Add<XUiC_ColorPicker>(group, "picker");
            XUiV_Texture spectrum = LocalGame.Add<XUiController, XUiV_Texture>(picker, "spectrum");
            // A 10 by 10 spectrum. The marker position and the sampled pixel below are checked
            // against this size.
            spectrum.Size = new Vector2i(10, 10);
            // Lets the spectrum texture receive presses.
            spectrum.EventOnPress = true;
            LocalGame.Add<XUiController, XUiV_Texture>(picker, "selector").Size = new Vector2i(4, 20);
            XUiV_Sprite preview = LocalGame.Add<XUiController, XUiV_Sprite>(picker, "previewSprite");
            XUiV_Sprite marker = LocalGame.Add<XUiController, XUiV_Sprite>(picker, "pickerSpr");
            List<Color> picked = new List<Color>();
            picker.OnSelectedColorChanged += picked.Add;
            LocalGame.Open(group);

            // Setting the colour from code moves the marker and the preview, but it does not raise
            // OnSelectedColorChanged: the list stays empty.
            picker.SelectedColor = new Color(0f, 0f, 1f);
            // For pure blue the marker sits at the spectrum's width on x and at minus its height
            // on y.
            Assert.Equal(new Vector2i(10, -10), marker.Position);
            Assert.Equal(new Color(0f, 0f, 1f), preview.Color);
            // Pixel (9, 0) is expected to hold blue near 0.9, with red plus green near zero.
            Color corner = spectrum.Texture.GetPixel(9, 0);
            Assert.Equal(0.9f, corner.b, 2);
            Assert.Equal(0f, corner.r + corner.g, 2);
            Assert.Empty(picked);

            // Nothing is drawn on the screen here, so the pixel under the pointer is black.
            LocalGame.Press(spectrum);
            Frames(2);
            Assert.Equal(new[] { new Color(0f, 0f, 0f, 1f) }, picked);
            // The marker moves to the origin for black.
            Assert.Equal(new Vector2i(0, 0), marker.Position);
        });
    }

    /// <summary>A combine grid of two input slots and the output slot.</summary>
    private static XUiV_Button[] CombineGrid()
    {
        // Slots 0 and 1 are the inputs and slot 2 is the output. All three are required-item
        // stacks, and an item info window sits beside the grid in the same group.
        XUiController group = LocalGame.Group<XUiController>("combine");
        XUiC_CombineGrid grid = LocalGame.Add<XUiC_CombineGrid>(group, "grid");
        XUiV_Button[] slots = new XUiV_Button[3];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = LocalGame.Add<XUiC_RequiredItemStack, XUiV_Button>(grid, "slot" + i);
        }
        ItemInfo(group, "info");
        LocalGame.Open(group);
        return slots;
    }

    /// <summary>
    /// A single stone axe with its wear (UseTimes) and quality set. Quality defaults to 0.
    /// </summary>
    private static ItemStack Axe(int _useTimes, int _quality = 0)
    {
        ItemStack axe = LocalGame.Stack("meleeToolStoneAxe", 1);
        axe.itemValue.UseTimes = _useTimes;
        axe.itemValue.Quality = _quality;
        return axe;
    }

    [Fact]
    public void CombiningTwoWornToolsRepairsTheBetterOneAndTakingItUsesBoth()
    {
        InLocalGame(player =>
        {
            XUiC_DragAndDropWindow drag = DragAndDrop();
            XUiV_Button[] slots = CombineGrid();
            drag.CurrentStack = LocalGame.Stack("resourceWood", 1);
            // Wood is refused by an input slot: it stays in the drag slot, and a log line ending
            // in the "ttRepairableOnly" tooltip key is expected.
            LocalGame.Press(slots[0]);
            Assert.Equal("resourceWood", drag.CurrentStack.itemValue.ItemClass.GetItemName());
            lock (log)
            {
                Assert.Contains(log, _l => _l.EndsWith("Tooltip: ttRepairableOnly"));
            }

            // Two quality-0 axes, worn 50 and 30. Placing the second fills both inputs and empties
            // the drag slot.
            drag.CurrentStack = Axe(50);
            LocalGame.Press(slots[0]);
            drag.CurrentStack = Axe(30);
            LocalGame.Press(slots[1]);
            Assert.True(drag.CurrentStack.IsEmpty());
            ItemValue result = ((XUiC_RequiredItemStack)slots[2].Controller).ItemStack.itemValue;
            // The preview in the output slot is fully repaired (UseTimes 0) and raised to quality
            // 1.
            Assert.Equal(0, result.UseTimes);
            Assert.Equal(1, result.Quality);

            LocalGame.Press(slots[2]);
            // Taking the output hands over the same ItemValue object that the preview held, not a
            // copy.
            Assert.Same(result, drag.CurrentStack.itemValue);
            Assert.True(((XUiC_RequiredItemStack)slots[0].Controller).ItemStack.IsEmpty());
            Assert.True(((XUiC_RequiredItemStack)slots[1].Controller).ItemStack.IsEmpty());
            // Both inputs are used up, and Toolsmithing gains 1 experience.
            Assert.Equal(1, player.Skills.GetSkillByName("Toolsmithing").Experience);

            // A preview given up by taking an input back grants nothing when the window opens again.
            drag.CurrentStack = Axe(50);
            LocalGame.Press(slots[0]);
            drag.CurrentStack = Axe(30);
            LocalGame.Press(slots[1]);
            // A clone, so the slot gets its own empty stack rather than the shared ItemStack.Empty
            // instance. Pressing slot 0 with it takes the first axe back, which gives up the
            // preview.
            drag.CurrentStack = ItemStack.Empty.Clone();
            LocalGame.Press(slots[0]);
            LocalPlayerUI.primaryUI.windowManager.Close("combine");
            // Closing and reopening the group by name is expected to grant no experience for the
            // preview that was given up.
            LocalPlayerUI.primaryUI.windowManager.Open("combine", true);
            Assert.Equal(1, player.Skills.GetSkillByName("Toolsmithing").Experience);
        });
    }

    [Fact]
    public void AnInputSwappedForOneThatGivesNothingClearsThePreview()
    {
        InLocalGame(player =>
        {
            XUiC_DragAndDropWindow drag = DragAndDrop();
            XUiV_Button[] slots = CombineGrid();
            // A fully repaired axe (UseTimes 0) with one worn 30 is enough for a preview, as the
            // next assert checks.
            drag.CurrentStack = Axe(0);
            LocalGame.Press(slots[0]);
            drag.CurrentStack = Axe(30);
            LocalGame.Press(slots[1]);
            Assert.False(((XUiC_RequiredItemStack)slots[2].Controller).ItemStack.IsEmpty());
            // A worn-out axe neither repairs the new one nor raises its quality.
            drag.CurrentStack = Axe(100);
            LocalGame.Press(slots[1]);
            Assert.True(((XUiC_RequiredItemStack)slots[2].Controller).ItemStack.IsEmpty());
        });
    }

    [Fact]
    public void AWornOutToolFullyRepairedGivesFiniteExperience()
    {
        InLocalGame(player =>
        {
            XUiC_DragAndDropWindow drag = DragAndDrop();
            XUiV_Button[] slots = CombineGrid();
            // The better quality is repaired, so a worn-out one takes all of a new one's durability.
            drag.CurrentStack = Axe(100, 5);
            LocalGame.Press(slots[0]);
            drag.CurrentStack = Axe(0, 1);
            LocalGame.Press(slots[1]);
            drag.CurrentStack = ItemStack.Empty.Clone();
            LocalGame.Press(slots[2]);
            Assert.Equal(0, drag.CurrentStack.itemValue.UseTimes);
            Skill skill = player.Skills.GetSkillByName("Toolsmithing");
            // Toolsmithing is expected to stand at level 1 with 0 experience afterwards, instead
            // of growing without bound.
            Assert.Equal(1, skill.Level);
            Assert.Equal(0, skill.Experience);
        });
    }

    private static XUiC_CompassWindow Compass(out XUiV_Texture _strip, out XUiV_Label _clock)
    {
        XUiController group = LocalGame.Group<XUiController>("compass");
        XUiC_CompassWindow compass = LocalGame.Add<XUiC_CompassWindow>(group, "compass");
        // A 200-wide window; marker positions are checked against this width.
        compass.ViewComponent.Size = new Vector2i(200, 40);
        _strip = LocalGame.Add<XUiController, XUiV_Texture>(compass, "compassTexture");
        // The clock label is bound to "{clock}".
        _clock = Label(compass, "clock", "{clock}");
        LocalGame.Open(group);
        return compass;
    }

    [Fact]
    public void TheCompassTurnsWithTheCameraAndMarksTheBedrollAhead()
    {
        InLocalGame(player =>
        {
            player.playerCamera = new GameObject("camera").AddComponent<Camera>();
            player.playerCamera.transform.SetParent(player.transform, false);
            // In Unity a yaw of 90 degrees points the camera along +x. The spawn point 20 units
            // along +x is therefore ahead, and the one along -x is behind.
            player.playerCamera.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            player.SpawnPoints.Add(new Vector3i(player.GetPosition() + new Vector3(20f, 0f, 0f)));
            player.SpawnPoints.Add(new Vector3i(player.GetPosition() + new Vector3(-20f, 0f, 0f)));
            XUiV_Texture strip;
            XUiV_Label clock;
            XUiC_CompassWindow compass = Compass(out strip, out clock);
            Frames(1);
            // With this heading the strip's UV offset is expected to be 0.625, to three decimal
            // places.
            Assert.Equal(0.625f, strip.UVRect.x, 3);
            UISprite marker = compass.waypointSpriteList[0];
            Assert.Equal("ui_game_symbol_map_sleepingbag", marker.spriteName);
            Assert.True(marker.color.a > 0f);
            // The bedroll ahead lands near x = 100, about half of the 200-wide window.
            Assert.InRange(marker.transform.localPosition.x, 95f, 105f);
            // The second marker, for the spawn point behind the player, is fully transparent.
            Assert.Equal(Color.clear, compass.waypointSpriteList[1].color);
        });
    }

    [Fact]
    public void TheCompassClockShowsDayHourAndMinutes()
    {
        InLocalGame(player =>
        {
            player.playerCamera = new GameObject("camera").AddComponent<Camera>();
            // One full day plus 7100 ticks. The clock is expected to show day 2 at 7:06.
            GameManager.Instance.World.worldTime = GameUtils.TicksPerDay + 7100;
            XUiV_Texture strip;
            XUiV_Label clock;
            Compass(out strip, out clock);
            Frames(1);
            // Two spaces separate the day part from the hour part.
            Assert.Equal("lblDay 2  lblHour 7:06", clock.Text);
        });
    }

    [Fact]
    public void TheCreateWorldDialogGivesWayToTheUnsupportedServerWindow()
    {
        InLocalGame(player =>
        {
            // The create-world dialog is itself the group's controller. Its toggles, world list,
            // inputs and buttons are added under it by the ids it looks up.
            XUiC_CreateWorld dialog = LocalGame.Group<XUiC_CreateWorld>("createWorld");
            foreach (string id in new[] { "allWorldsToggle", "createToggle" })
            {
                Button(LocalGame.Add<XUiC_ToggleButton>(LocalGame.Add<XUiController>(dialog, id), "toggle"), "button");
            }
            XUiC_WorldList worlds = LocalGame.Add<XUiC_WorldList>(dialog, "worlds");
            LocalGame.Add<XUiC_TextInput>(worlds, "search");
            LocalGame.Add<XUiC_WorldListEntry, XUiV_Button>(worlds, "world0");
            LocalGame.Add<XUiC_TextInput>(dialog, "inputName");
            LocalGame.Add<XUiC_TextInput>(dialog, "inputSize");
            Button(LocalGame.Add<XUiC_SimpleButton>(dialog, "clickCancel"), "button");
            XUiV_Button ok = Button(LocalGame.Add<XUiC_SimpleButton>(dialog, "clickOk"), "button");
            LocalGame.Open(dialog);
            // On open, OK is disabled, the dialog's own window is not open, and the
            // unsupported-server window is open instead.
            Assert.False(ok.Enabled);
            GUIWindowManager windows = LocalPlayerUI.primaryUI.windowManager;
            Assert.False(windows.IsWindowOpen("createWorld"));
            Assert.True(windows.IsWindowOpen("ServerUnsupported"));
        });
    }

    /// <summary>The creative menu: its window with the buttons it looks up, a two-stack grid and the search box.</summary>
    private static XUiC_CreativeWindow Creative(out XUiV_Button[] _stacks)
    {
        // The creative menu is enabled before the selector is initialised. InLocalGame clears the
        // flag again afterwards.
        GameStats.Set(EnumGameStats.IsCreativeMenuEnabled, true);
        XUiC_WindowSelector selector = LocalGame.Add<XUiC_WindowSelector>(LocalGame.Xui.FindWindowGroupByName(XUiC_WindowSelector.ID), "selector");
        selector.Init();
        XUiC_CreativeWindowGroup group = LocalGame.Group<XUiC_CreativeWindowGroup>("creative");
        XUiC_CreativeWindow window = LocalGame.Add<XUiC_CreativeWindow>(group, "creativeWindow");
        LocalGame.Add<XUiController, XUiV_Sprite>(window, "viewChange");
        foreach (string id in new[] { "windowLabelCounter", "totalResultsLabel", "currentPageText" })
        {
            Label(window, id);
        }
        foreach (string id in new[] { "btnBack", "btnForward", "clearSearch", "btnItems", "btnBlocks", "clearFilters", "btnView" })
        {
            Button(window, id);
        }
        // The search input sits on the group, not on the window. Tests reach it through the
        // window's group controller.
        LocalGame.Add<XUiC_TextInput>(group, "searchInput");
        XUiC_CreativeStackGrid grid = LocalGame.Add<XUiC_CreativeStackGrid>(group, "stacks");
        // Only two stacks, so one page holds two items. Filtering and paging can be seen in these
        // two alone.
        _stacks = new[] { LocalGame.Add<XUiC_CreativeStack, XUiV_Button>(grid, "stack0"), LocalGame.Add<XUiC_CreativeStack, XUiV_Button>(grid, "stack1") };
        LocalGame.Open(group);
        return window;
    }

    /// <summary>
    /// Item name of a creative stack, or string.Empty when it is empty, so a half-filled page can
    /// be compared against a plain string array.
    /// </summary>
    private static string Shown(XUiV_Button _stack)
    {
        ItemStack stack = ((XUiC_CreativeStack)_stack.Controller).ItemStack;
        return stack.IsEmpty() ? string.Empty : stack.itemValue.ItemClass.GetItemName();
    }

    [Fact]
    public void TheCreativeMenuListsFiltersAndHandsOutFullStacks()
    {
        InLocalGame(player =>
        {
            XUiC_DragAndDropWindow drag = DragAndDrop();
            XUiV_Button[] stacks;
            XUiC_CreativeWindow window = Creative(out stacks);
            // Opening the creative group also opens the backpack.
            Assert.True(LocalPlayerUI.primaryUI.windowManager.IsWindowOpen("backpack"));
            LocalGame.Press((XUiV_Button)window.GetChildById("btnItems").ViewComponent);
            Assert.Equal("resourceWood", Shown(stacks[0]));
            ((XUiC_TextInput)window.WindowGroup.Controller.GetChildById("searchInput")).Text = "axe";
            Assert.Equal(new[] { "meleeToolStoneAxe", string.Empty }, stacks.Select(Shown));
            LocalGame.Press(stacks[0]);
            // A press hands out a full stack, its count equal to the item class's stack size.
            Assert.Equal(ItemClass.GetItemClass("meleeToolStoneAxe").Stacknumber.Value, drag.CurrentStack.count);
            Assert.Equal("meleeToolStoneAxe", drag.CurrentStack.itemValue.ItemClass.GetItemName());
        });
    }

    [Fact]
    public void TheCreativeMenuPagesForwardAndBackWithItsButtons()
    {
        InLocalGame(player =>
        {
            XUiV_Button[] stacks;
            XUiC_CreativeWindow window = Creative(out stacks);
            string first = Shown(stacks[0]);
            // Paging forward shows a different first item, and paging back restores it. Page
            // numbers start at 0.
            LocalGame.Press((XUiV_Button)window.GetChildById("btnForward").ViewComponent);
            Assert.Equal(1, window.Page);
            Assert.NotEqual(first, Shown(stacks[0]));
            LocalGame.Press((XUiV_Button)window.GetChildById("btnBack").ViewComponent);
            Assert.Equal(0, window.Page);
            Assert.Equal(first, Shown(stacks[0]));
        });
    }

    [Fact]
    public void TheCalloutWindowShowsTheEnabledHintsInItsRows()
    {
        InLocalGame(player =>
        {
            XUiC_GamepadCalloutWindow callouts = LocalGame.Group<XUiC_GamepadCalloutWindow>(XUiC_GamepadCalloutWindow.ID);
            XUiV_Sprite[] icons = new XUiV_Sprite[2];
            XUiV_Label[] actions = new XUiV_Label[2];
            for (int i = 0; i < 2; i++)
            {
                XUiC_GamepadCallout row = LocalGame.Add<XUiC_GamepadCallout>(callouts, "callout" + i);
                icons[i] = LocalGame.Add<XUiController, XUiV_Sprite>(row, "icon");
                actions[i] = Label(row, "action");
            }
            LocalGame.Open(callouts);
            // Opening the callout group registers it as the XUi's callout window.
            Assert.Same(callouts, LocalGame.Xui.calloutWindow);
            callouts.AddCallout(GUI_2.UIUtils.ButtonIcon.FaceButtonSouth, "igcoSelect", XUiC_GamepadCalloutWindow.CalloutType.Menu);
            // Enables the menu callouts with a delay of 0.
            callouts.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu, 0f);
            Frames(1);
            Assert.Equal("FaceButtonSouth", icons[0].SpriteName);
            // The icon is taken from the keyboard button-icon atlas, with the button's name as the
            // sprite.
            Assert.Equal("ButtonIconsKeyboard", icons[0].UIAtlas);
            Assert.Equal("igcoSelect", actions[0].Text);
            // Only one callout was added, so the second row's view stays hidden.
            Assert.False(actions[1].Controller.Parent.ViewComponent.IsVisible);
        });
    }

    [Fact]
    public void TheItemInfoPanelShowsTheSelectedStackOrTheResearchWindowForNone()
    {
        InLocalGame(player =>
        {
            player.bag.SetSlot(0, LocalGame.Stack("foodCanBeef", 3));
            XUiController research = LocalGame.Group<XUiController>("windowResearch");
            // The research group's result window is registered, so the item info panel can show it
            // when no stack is selected.
            XUiC_InfoWindow result = LocalGame.Add<XUiC_InfoWindow>(research, "resultWindow");
            LocalGame.Xui.AddWindowGroup(research.WindowGroup);
            XUiC_ItemStack[] slots;
            LocalGame.OpenBackpack(out slots);
            XUiController group = LocalGame.Group<XUiController>("itemInfo");
            XUiC_ItemInfoWindow info = ItemInfo(group, "info");
            XUiV_Label name = Label(info, "name", "{itemname}");
            LocalGame.Open(group);
            info.SetItemStack(slots[0]);
            Frames(1);
            Assert.Equal("FOODCANBEEF", name.Text);
            // Slot 1 holds nothing, and selecting it is expected to show the research result
            // window.
            info.SetItemStack(slots[1]);
            Assert.True(result.ViewComponent.IsVisible);
        });
    }

    [Fact]
    public void ActivatingAStorageBoxSearchesItThenShowsSortsAndReleasesItsItems()
    {
        InLocalGame(player =>
        {
            DragAndDrop();
            XUiC_LootWindowGroup group = LocalGame.Group<XUiC_LootWindowGroup>(XUiC_LootWindowGroup.ID);
            XUiC_LootWindow window = LocalGame.Add<XUiC_LootWindow>(group, "windowLoot");
            Label(window, "lblTileEntityName");
            LocalGame.Add<XUiController, XUiV_Panel>(window, "panelTileEntityName");
            foreach (string id in new[] { "spriteBorder", "spriteBack", "spriteBoxLine", "ctrlHints" })
            {
                LocalGame.Add<XUiController, XUiV_Sprite>(window, id);
            }
            LocalGame.Add<XUiController>(window, "containerGrid");
            Label(window, "lblHint");
            XUiV_Button sort = Button(window, "sortButton");
            XUiC_LootContainer grid = LocalGame.Add<XUiC_LootContainer>(window, "grid");
            XUiC_ItemStack[] slots = { LocalGame.Add<XUiC_ItemStack>(grid, "slot0"), LocalGame.Add<XUiC_ItemStack>(grid, "slot1") };
            XUiV_Label header = Label(LocalGame.Add<XUiC_WindowNonPagingHeader>(group, "header"), "lblName");
            LocalGame.Xui.AddWindowGroup(group.WindowGroup);

            World world = GameManager.Instance.World;
            // A secure storage box two blocks along +x from the player. Its tile entity is fetched
            // from cluster 0 at that position.
            Vector3i pos = new Vector3i(player.GetPosition()) + new Vector3i(2, 0, 0);
            BlockValue box = Block.GetBlockValue("cntStorageSecure");
            world.SetBlockRPC(pos, box);
            TileEntityLootContainer te = (TileEntityLootContainer)world.GetTileEntity(0, pos);
            // Four wood go into slot 1, leaving slot 0 empty so that sorting has something to
            // move.
            te.UpdateSlot(1, LocalGame.Stack("resourceWood", 4));
            // Activating the box returns true and opens the loot group. Until the search ends, the
            // loot window stays inactive and the header reads "Opening...".
            Assert.True(box.Block.OnBlockActivated(world, 0, pos, box, player));
            Assert.True(LocalPlayerUI.primaryUI.windowManager.IsWindowOpen(XUiC_LootWindowGroup.ID));
            Assert.False(window.ViewComponent.UiTransform.gameObject.activeSelf);
            Assert.Equal("Opening...", header.Text);
            Frames(1);
            Assert.False(window.ViewComponent.UiTransform.gameObject.activeSelf);

            // The search takes the loot list's open time (a fifth of a second); then the items show.
            Time.timeScale = 10f;
            // Up to 100 short sleeps, each followed by one frame, until the window shows. The
            // bound makes a stalled search end the loop and fail the assert below instead of
            // hanging.
            for (int i = 0; i < 100 && !window.ViewComponent.UiTransform.gameObject.activeSelf; i++)
            {
                System.Threading.Thread.Sleep(5);
                EngineLoop.RunFrame();
            }
            // Reset at once, so the remaining frames run at normal speed.
            Time.timeScale = 1f;
            Assert.True(window.ViewComponent.UiTransform.gameObject.activeSelf);
            Assert.Equal("xuiPuzzle", header.Text);
            // Once shown, the slots mirror the container: the wood is in slot 1.
            Assert.Equal(4, slots[1].ItemStack.count);
            LocalGame.Press(sort);
            Frames(1);
            // Sorting moves the wood into slot 0 and marks the tile entity as touched.
            Assert.Equal(4, slots[0].ItemStack.count);
            Assert.True(te.bTouched);

            // Closing the loot group removes the box from the locked tile entities and ends the
            // player's access to it.
            LocalPlayerUI.primaryUI.windowManager.Close(XUiC_LootWindowGroup.ID);
            Assert.False(GameManager.Instance.lockedTileEntities.ContainsKey(te));
            Assert.False(te.IsUserAccessing());
        });
    }
}
