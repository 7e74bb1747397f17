/*
 * Drives the old GUI and NGUI windows of a started local game through the window manager, and
 * checks what they show and what state they leave behind. Each test starts the local game and
 * opens windows by id. It runs engine frames until the expected NGUI panel appears, then stops the
 * game in a finally block so the next test begins from a stopped game. The chest test also uses a
 * loot crate built by Crate and a one-unit loot timer that it sets back to zero at the end.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The legacy windows, registered under their ids in the client's local game.</summary>
public class LegacyWindowTests
{
    /// <summary>
    /// Builds a two-slot loot container in the player's chunk, with three wood in slot 0, and marks
    /// it as being accessed. This gives the chest window contents to take and a user flag whose
    /// clearing on close can be checked.
    /// </summary>
    private static TileEntityLootContainer Crate(EntityPlayerLocal _player)
    {
        Chunk chunk = GameManager.Instance.World.GetChunkFromWorldPos(new Vector3i(_player.position));
        TileEntityLootContainer te = new TileEntityLootContainer(chunk) { lootListIndex = 1, localChunkPos = new Vector3i(1, 1, 1) };
        chunk.AddTileEntity(te);
        // The size is set before UpdateSlot writes into slot 0 of the two-slot grid.
        te.SetContainerSize(new Vector2i(2, 1), true);
        te.UpdateSlot(0, LocalGame.Stack("resourceWood", 3));
        // The flag is set here so the later check that closing clears it tests the close path, not
        // the starting state.
        te.SetUserAccessing(true);
        return te;
    }

    [Fact]
    public void TheChestOpensAfterItsSearchTakesAllAndIsUnlockedOnCloseUnlessTheSearchIsCutShort()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            // A loot timer of one makes the chest open behind a search timer; the finally block
            // sets it back to zero so other tests open containers without a search.
            GameStats.Set(EnumGameStats.LootTimer, 1);
            GUIWindowManager windows = LocalPlayerUI.primaryUI.windowManager;
            NGUIWindowManager ngui = LocalPlayerUI.primaryUI.nguiWindowManager;
            // The keypad is only a show and hide check on its NGUI panel.
            windows.Open(GUIWindowKeypad.ID, true);
            Assert.True(ngui.IsShowing(EnumNGUIWindow.Keypad));
            windows.Close(GUIWindowKeypad.ID);
            Assert.False(ngui.IsShowing(EnumNGUIWindow.Keypad));

            TileEntityLootContainer te = Crate(player);
            GUIWindowChest chest = (GUIWindowChest)windows.GetWindow(GUIWindowChest.ID);
            // The crate is given to the chest window before opening, so the search and the loot
            // panel that follow work on this container.
            chest.SetTileEntityChest("Crate", te);
            windows.Open(GUIWindowChest.ID, true);
            // With the timer set, opening shows the search timer panel in place of the loot panel.
            Assert.True(ngui.IsShowing(EnumNGUIWindow.Timer));
            EngineLoop.RunFrame();
            // After one frame the progress bar is expected to be full, while the loot panel stays
            // hidden until later frames.
            Assert.Equal(1f, ngui.GetWindow(EnumNGUIWindow.Timer).Find("ProgressBarFgLoot").GetComponent<UISprite>().fillAmount);
            Assert.False(ngui.IsShowing(EnumNGUIWindow.LootContainer));
            // RunUntil steps frames until the loot panel appears; at that point the timer panel is
            // hidden and the bag window is open.
            Assert.True(TestWorld.RunUntil(() => ngui.IsShowing(EnumNGUIWindow.LootContainer)));
            Assert.False(ngui.IsShowing(EnumNGUIWindow.Timer));
            Assert.True(windows.IsWindowOpen(EnumNGUIWindow.Bag.ToString()));

            // A take-all button is built by hand under the loot panel, bound to its grid, and
            // clicked through UICamera as a player click would be.
            GameObject takeAll = new GameObject("TakeAll");
            takeAll.transform.SetParent(ngui.GetWindow(EnumNGUIWindow.LootContainer), false);
            takeAll.AddComponent<NGuiButtonTakeAllLoot>().InvGridLootContainer = ngui.NGuiInvGridLootContainer;
            UICamera.Notify(takeAll, "OnClick", null);
            // Take-all empties crate slot 0 and puts all three wood in the bag's first slot.
            Assert.True(te.items[0].IsEmpty());
            Assert.Equal(3, player.bag.GetSlots()[0].count);

            // Closing hides the loot panel and the bag and clears the crate's accessing flag, and
            // the crate-open clip is expected among the playing sounds.
            windows.Close(GUIWindowChest.ID);
            Assert.False(ngui.IsShowing(EnumNGUIWindow.LootContainer));
            Assert.False(windows.IsWindowOpen(EnumNGUIWindow.Bag.ToString()));
            Assert.False(te.IsUserAccessing());
            Assert.Contains(Audio.Manager.Playing, _p => _p.Value == "UseActions/open_crate");

            // In the second pass the crate is touched and accessed again, and the player is marked
            // as attacked while the search is running.
            te.bTouched = true;
            te.SetUserAccessing(true);
            windows.Open(GUIWindowChest.ID, true);
            // An attack time during the search cuts it short on the next frame: the chest window,
            // timer and loot panel all close, the touched flag stays and the accessing flag
            // clears.
            player.hasBeenAttackedTime = 10;
            EngineLoop.RunFrame();
            Assert.False(windows.IsWindowOpen(GUIWindowChest.ID));
            Assert.False(ngui.IsShowing(EnumNGUIWindow.Timer));
            Assert.False(ngui.IsShowing(EnumNGUIWindow.LootContainer));
            Assert.True(te.bTouched);
            Assert.False(te.IsUserAccessing());
        }
        finally
        {
            // This runs even when an assertion fails, so the next test starts with no loot timer
            // and a stopped game.
            GameStats.Set(EnumGameStats.LootTimer, 0);
            LocalGame.Stop();
        }
    }

    [Fact]
    public void TheCampfireWindowBindsItsGridsWhileOpenAndLetsTheFireGoOnClose()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            GUIWindowManager windows = LocalPlayerUI.primaryUI.windowManager;
            NGUIWindowManager ngui = LocalPlayerUI.primaryUI.nguiWindowManager;
            Transform window = ngui.GetWindow(EnumNGUIWindow.Campfire);
            // The test relies on these two grid names: after opening, the input grid holds the
            // campfire and the cook grid points at the input grid.
            NGuiInvGridCampfire input = new GameObject("InputStorage").AddComponent<NGuiInvGridCampfire>();
            NGuiInvGridCampfire cook = new GameObject("CookStorage").AddComponent<NGuiInvGridCampfire>();
            input.transform.SetParent(window, false);
            cook.transform.SetParent(window, false);
            TileEntityCampfire fire = BlockTests.PlaceCampfire(GameManager.Instance.World, new Vector3i(player.position) + new Vector3i(2, 0, 0), 1, 1);
            ((GUIWindowCampfire)windows.GetWindow(GUIWindowCampfire.ID)).SetTileEntityCampfire(fire);
            windows.Open(GUIWindowCampfire.ID, true);
            Assert.True(ngui.IsShowing(EnumNGUIWindow.Campfire) && windows.IsWindowOpen(EnumNGUIWindow.Bag.ToString()));
            Assert.True(fire.IsUserAccessing());
            Assert.Same(fire, input.tileEntity);
            Assert.Same(input, cook.inputGrid);
            // Closing lets go of the fire: its accessing flag clears and the cook grid drops its
            // tile entity.
            windows.Close(GUIWindowCampfire.ID);
            Assert.False(ngui.IsShowing(EnumNGUIWindow.Campfire) || windows.IsWindowOpen(EnumNGUIWindow.Bag.ToString()));
            Assert.False(fire.IsUserAccessing());
            Assert.Null(cook.tileEntity);
        }
        finally
        {
            LocalGame.Stop();
        }
    }

    [Fact]
    public void MessageBoxChatLineMessageViewInventoryMenuAndFileList()
    {
        try
        {
            LocalGame.Start();
            GUIWindowManager windows = LocalPlayerUI.primaryUI.windowManager;
            // The message box is opened with no message set; clicking OK and running a frame
            // closes it and empties the global message.
            windows.Open(GUIWindowMessageBox.ID, true);
            Assert.Equal("nonepopup", GameStats.GetString(EnumGameStats.GlobalMessageToShow));
            GUILayout.Click("okString");
            EngineLoop.RunFrame();
            Assert.False(windows.IsWindowOpen(GUIWindowMessageBox.ID));
            Assert.Equal(string.Empty, GameStats.GetString(EnumGameStats.GlobalMessageToShow));

            // Opening the chat input line activates and selects the chat panel's input field;
            // Escape, read on the next frame, closes it again.
            NGuiWindowChat chat = Object.FindObjectOfType<NGuiWindowChat>();
            windows.Open(GUIWindowChatInputLine.ID, true);
            Assert.True(chat.chatInput.gameObject.activeSelf);
            Assert.True(chat.chatInput.isSelected);
            Input.SetKey(KeyCode.Escape, true);
            EngineLoop.RunFrame();
            Assert.False(windows.IsWindowOpen(GUIWindowChatInputLine.ID));
            Assert.False(chat.chatInput.gameObject.activeSelf);
            // The server message command is expected to add its text as the last chat line.
            TestWorld.Run("servermessage hello all");
            Assert.Equal("hello all", chat.lines[chat.lines.Count - 1]);

            // The inventory menu opens with crafting. Switching to the character screen closes
            // crafting but keeps the bag, and closing the menu closes the character window too.
            windows.Open(GUIWindowInventoryMenu.ID, true);
            Assert.True(windows.IsWindowOpen(GUIWindowCrafting.ID));
            ((GUIWindowInventoryMenu)windows.GetWindow(GUIWindowInventoryMenu.ID)).SwitchInventoryScreen(GUIWindowCharacter.ID);
            Assert.False(windows.IsWindowOpen(GUIWindowCrafting.ID));
            Assert.True(LocalPlayerUI.primaryUI.nguiWindowManager.IsShowing(EnumNGUIWindow.Character));
            Assert.True(windows.IsWindowOpen(EnumNGUIWindow.Bag.ToString()));
            windows.Close(GUIWindowInventoryMenu.ID);
            Assert.False(windows.IsWindowOpen(GUIWindowCharacter.ID));

            // TempFile is used only for its directory, and a second file with the underscore
            // prefix is written beside it.
            string dir = Path.GetDirectoryName(TestWorld.TempFile("a.ttw", string.Empty));
            File.WriteAllText(Path.Combine(dir, "_b.ttw"), string.Empty);
            // With extension .ttw and prefix "_", the list shows a, without its extension, and
            // leaves _b out.
            GUICompFileList list = new GUICompFileList(".ttw", "_", dir, new Rect(0f, 0f, 100f, 100f));
            list.OnGUILayout();
            Assert.Equal("a", list.Entry);
            Assert.DoesNotContain("_b", GUILayout.Drawn);
        }
        finally
        {
            // Escape was set on Input, so the input state is reset before the game stops.
            Input.ResetInputAxes();
            LocalGame.Stop();
        }
    }
}
