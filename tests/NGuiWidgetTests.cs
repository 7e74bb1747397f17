/*
 * Builds bare NGUI widgets under the primary player UI of a running local game and checks what
 * they do when clicked, dragged onto, keyed or updated. The widgets cover stack moves between
 * grid, equipment and vehicle slots, context menus, the action list, compass markers,
 * preference-bound text fields, fly mode, key buttons, tab order, fading and game option rows.
 * Child creates each widget as a new child object, Click sends NGUI's OnClick message to it, and
 * EngineLoop.RunFrame lets Start and Update run between steps. Each test restores the preferences
 * and input it changed and stops the game in finally.
 */
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

/// <summary>The NGUI widgets of the client's local game, made as their prefabs hold them under the player's UI.</summary>
public class NGuiWidgetTests
{
    private static T Child<T>(Transform _parent, string _name) where T : Component
    {
        // The object is parented with worldPositionStays false so it takes its parent's space; a
        // second Transform cannot be added, so for Transform the object's own transform is
        // returned.
        GameObject go = new GameObject(_name);
        go.transform.SetParent(_parent, false);
        return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
    }

    private static void Click(Component _c)
    {
        // UICamera.Notify sends the message straight to the object, with no screen position or hit
        // test; which mouse button counts is set beforehand through uiCamera.currentTouchID.
        UICamera.Notify(_c.gameObject, "OnClick", null);
    }

    /// <summary>An equipment slot with its frame, background and item anchor.</summary>
    private static NGuiInvGridEquipment EquipmentSlot(Transform _parent, string _slotName)
    {
        NGuiInvGridEquipment slot = Child<NGuiInvGridEquipment>(_parent, _slotName);
        slot.UISlotName = _slotName;
        Child<Transform>(Child<Transform>(Child<Transform>(slot.transform, "Frame"), "Background"), "Anchor");
        return slot;
    }

    [Fact]
    public void DragAndDropMovesStacksOnesAndHalvesRefusesFullAndMutedSlotsAndFitsParts()
    {
        try
        {
            LocalGame.Start();
            LocalPlayerUI ui = LocalPlayerUI.primaryUI;
            NGuiDragAndDropItemRoot root = ui.nguiDragAndDropItemRoot;
            NGuiInvGridCreativeMenu grid = Child<NGuiInvGridCreativeMenu>(ui.transform, "Grid");
            grid.SetContent(ItemStack.CreateArray(3), true);
            NGuiDragAndDropContainer[] slots = new NGuiDragAndDropContainer[3];
            for (int i = 0; i < 3; i++)
            {
                slots[i] = Child<NGuiDragAndDropContainer>(grid.transform, "Slot" + i);
                slots[i].grid = grid;
                slots[i].Index = i;
            }
            // One frame lets the new components start before any click.
            EngineLoop.RunFrame();
            // SetItemInSlot returns the widget shown in slot 0; clicking it picks all 9 items onto
            // the cursor and leaves the slot empty.
            Click(NGuiInvGrid.SetItemInSlot(grid, slots[0].gameObject, LocalGame.Stack("foodCanBeef", 9)));
            Assert.Equal(9, root.item.GetItemStack().count);
            Assert.True(grid.GetItemStack()[0].IsEmpty());
            // NGUI uses touch ids -1, -2 and -3 for the left, right and middle mouse buttons. A
            // right click drops one item, and a shift right click drops half of the remaining
            // eight, so the slot holds 1 + 4 = 5 and the cursor keeps 4.
            ui.uiCamera.currentTouchID = -2;
            Click(slots[1]);
            Input.SetKey(KeyCode.LeftShift, true);
            Click(slots[1]);
            Input.SetKey(KeyCode.LeftShift, false);
            Assert.Equal(5, grid.GetItemStack()[1].count);
            Assert.Equal(4, root.item.GetItemStack().count);
            ui.uiCamera.currentTouchID = -1;
            // A left click merges the whole held stack into the slot: 5 + 4 = 9, and the cursor is
            // cleared.
            Click(slots[1]);
            Assert.Equal(9, grid.GetItemStack()[1].count);
            Assert.Null(root.item);

            // Dropping 12 held items on the 9 fills slot 1 to 10 and leaves 21 - 10 = 11 on the
            // cursor; a second click on the full slot changes nothing.
            Click(NGuiInvGrid.SetItemInSlot(grid, slots[2].gameObject, LocalGame.Stack("foodCanBeef", 12)));
            Click(slots[1]);
            Assert.Equal(10, grid.GetItemStack()[1].count);
            Assert.Equal(11, root.item.GetItemStack().count);
            Click(slots[1]);
            Assert.Equal(10, grid.GetItemStack()[1].count);
            Assert.Equal(11, root.item.GetItemStack().count);
            // A middle click on the empty slot 0 places nothing.
            ui.uiCamera.currentTouchID = -3;
            Click(slots[0]);
            Assert.True(grid.GetItemStack()[0].IsEmpty());
            // Releasing a press over the world-drop widget drops the held 11 into the world as an
            // item entity and clears the cursor.
            Child<NGuiDropDraggedItemInWorld>(ui.transform, "World");
            EngineLoop.RunFrame();
            ui.transform.Find("World").SendMessage("OnPress", false);
            Assert.Null(root.item);
            Assert.Contains(GameManager.Instance.World.Entities.list, _e => _e is EntityItem && ((EntityItem)_e).itemStack.count == 11);

            NGuiWdwCharacter character = Child<NGuiWdwCharacter>(ui.transform, "Character");
            // While the chest slot holds armor, clicking the body with a shirt leaves both where
            // they are. Once the slot's item widget is destroyed and the slot is told it was
            // emptied, the same click puts the shirt into the chest slot.
            NGuiInvGridEquipment chest = EquipmentSlot(character.transform, "Chest");
            character.EquipmentSlots = new[] { chest };
            NGuiDragAndDropContainerUMA body = Child<NGuiDragAndDropContainerUMA>(character.transform, "Body");
            body.characterWindow = character;
            chest.SetItemInSlot(0, LocalGame.Stack("armorChest", 1));
            ui.uiCamera.currentTouchID = -1;
            EngineLoop.RunFrame();
            Click(NGuiInvGrid.SetItemInSlot(grid, slots[0].gameObject, LocalGame.Stack("apparelShirt", 1)));
            Click(body);
            Assert.Equal("armorChest", chest.GetItemStack()[0].itemValue.ItemClass.Name);
            Assert.NotNull(root.item);
            Object.Destroy(NGuiDragAndDropContainerUMA.GetDragAndDropItem(chest.transform).gameObject);
            chest.OnItemRemoved(0);
            EngineLoop.RunFrame();
            Click(body);
            Assert.Equal("apparelShirt", chest.GetItemStack()[0].itemValue.ItemClass.Name);
            Assert.Null(root.item);

            NGuiWdwVehicle window = Child<NGuiWdwVehicle>(ui.transform, "Vehicle");
            // One labelled status entry is made per minibike part, named by the part's tag; entry
            // keeps the last one made, whose label later shows the battery.
            window.vehicle = new Vehicle("minibike");
            VehiclePart battery = window.vehicle.FindPart<VPBattery>();
            NGuiVehiclePartStatusEntry entry = null;
            foreach (VehiclePart part in window.vehicle.GetParts())
            {
                entry = Child<NGuiVehiclePartStatusEntry>(window.transform, part.GetTag());
                entry.lblPartName = entry.gameObject.AddComponent<UILabel>();
            }
            NGuiDragAndDropContainerVehicle bay = Child<NGuiDragAndDropContainerVehicle>(window.transform, "Bay");
            bay.vehicleWindow = window;
            EngineLoop.RunFrame();
            Click(NGuiInvGrid.SetItemInSlot(grid, slots[0].gameObject, LocalGame.Stack("carBattery", 1)));
            ui.uiCamera.currentTouchID = -3;
            // A middle click on the bay installs nothing (item type 0). A left click installs the
            // held battery, names it in the entry label and empties the cursor.
            Click(bay);
            Assert.Equal(0, battery.GetItemValue().type);
            ui.uiCamera.currentTouchID = -1;
            Click(bay);
            Assert.Equal("carBattery", entry.lblPartName.text);
            Assert.Null(root.item);
            // Clicking the status entry takes the battery out again and puts it into the player's
            // bag.
            Click(entry);
            Assert.Equal(0, battery.GetItemValue().type);
            Assert.Contains(LocalPlayerUI.primaryUI.entityPlayer.bag.GetSlots(), _s => !_s.IsEmpty() && _s.itemValue.ItemClass.Name == "carBattery");
            // With three batteries held, one is installed and two stay on the cursor.
            Click(NGuiInvGrid.SetItemInSlot(grid, slots[0].gameObject, LocalGame.Stack("carBattery", 3)));
            Click(bay);
            Assert.Equal(2, root.item.GetItemStack().count);
        }
        finally
        {
            Input.ResetInputAxes();
            LocalGame.Stop();
        }
    }

    [Fact]
    public void ContextMenusActionListCompassAndTextFields()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            LocalPlayerUI ui = LocalPlayerUI.primaryUI;
            ContextMenuManager menus = Child<ContextMenuManager>(ui.transform, "Menus");
            // Splitting 10 starts at 5 and ranges from 1 to 9, so both parts keep at least one
            // item; a stack of one has nothing to split, so its input is disabled.
            NGUIItemContextMenuLevelSplitItem split = (NGUIItemContextMenuLevelSplitItem)menus.Open(typeof(NGUIItemContextMenuLevelSplitItem), LocalGame.Stack("foodCanBeef", 10));
            Assert.Equal(new[] { 5, 1, 9 }, new[] { split.GetStartInputCount(), split.GetMinInputCount(), split.GetMaxInputCount() });
            Assert.Equal(typeof(NGUIContextMenuItemSplit), split.MenuItems[1].type);
            Assert.True(((NGUIItemContextMenuLevelSplitItem)menus.Open(typeof(NGUIItemContextMenuLevelSplitItem), LocalGame.Stack("foodCanBeef", 1))).IsInputDisabled());
            // The attach and load menus list what the bag can supply: the scope as the pistol's
            // one attachment, one enabled load entry once 9mm ammo is in the bag, and nothing for
            // wood.
            player.bag.AddItem(LocalGame.Stack("attScope", 1));
            player.bag.AddItem(LocalGame.Stack("ammo9mmBullet", 20));
            ContextMenuLevel attach = menus.Open(typeof(NGUIItemContextMenuLevelAttach), LocalGame.Stack("gunPistol", 1));
            Assert.Equal("attScope", ((ItemValue)attach.MenuItems.Single().metaData.metaData1).ItemClass.Name);
            Assert.True(attach.MenuItems[0].metaData.isEnabled);
            ContextMenuLevel load = menus.Open(typeof(NGUIItemContextMenuLevelLoad), LocalGame.Stack("gunPistol", 1));
            Assert.True(load.MenuItems.Single().metaData.isEnabled);
            Assert.Empty(menus.Open(typeof(NGUIItemContextMenuLevelLoad), LocalGame.Stack("resourceWood", 1)).MenuItems);

            NGUIWindowManager ngui = ui.nguiWindowManager;
            GameObject prefab = new GameObject("Button");
            Child<UILabel>(prefab.transform, "label");
            prefab.AddComponent<UIButton>();
            NGuiActionList list = Child<NGuiActionList>(ngui.transform, "Actions");
            list.gameObject.SetActive(false);
            list.PrefabButton = prefab.transform;
            Child<UIGrid>(Child<Transform>(list.transform, "pnlActions"), "Grid");
            list.gameObject.SetActive(true);
            NGuiAction reload = new NGuiAction("Reload", "ui_reload", false) { Tooltip = "Loads the gun", Hotkey = new PlayerAction("Reload", new PlayerActionSet()) };
            reload.Hotkey.AddDefaultBinding(Key.R);
            int clicks = 0;
            reload.SetClickActionDelegate(() => clicks++);
            list.Add(reload);
            list.Add(new NGuiAction("Hidden", null, false) { Active = false });
            GameObject button = list.transform.Find("pnlActions/Grid").GetChild(0).gameObject;
            // The label is the action's text followed by its hotkey binding in brackets, and an
            // inactive action gets a button that is not active.
            Assert.Equal("Reload [R]", button.transform.Find("label").GetComponent<UILabel>().text);
            Assert.False(list.transform.Find("pnlActions/Grid").GetChild(1).gameObject.activeSelf);
            UICamera.Notify(button, "OnClick", null);
            Assert.Equal(1, clicks);
            Assert.Same(reload, list.Selected);
            // AddEmpty(1) takes one grid place, so after Reload, Hidden and the blank, the new
            // action's button is child 3.
            list.AddEmpty(1);
            NGuiAction later = new NGuiAction("Later", null, false);
            int laterClicks = 0;
            later.SetClickActionDelegate(() => laterClicks++);
            list.Add(later);
            UICamera.Notify(list.transform.Find("pnlActions/Grid").GetChild(3).gameObject, "OnClick", null);
            Assert.Equal(1, laterClicks);
            button.transform.SendMessage("OnTooltip", true);
            Assert.Equal("Loads the gun", ngui.tooltip.text);

            NGuiCompass compass = Child<NGuiCompass>(ui.transform, "Compass");
            compass.CompassSubgroup = Child<Transform>(compass.transform, "Markers");
            GameObject marker = new GameObject("Marker");
            Child<UISprite>(marker.transform, "Sprite");
            compass.CompassMarkerPrefab = marker.transform;
            compass.CompassSize = 100f;
            // A sleeping bag offset by (3, 0, 4) shows as a marker at (60, 80): the x and z
            // offset, of length 5, scaled to the compass size of 100.
            GameManager.Instance.World.ObjectOnMapAdd(new MapObject(EnumMapObjectType.SleepingBag, player.position + new Vector3(3f, 0f, 4f), 1));
            EngineLoop.RunFrame();
            Assert.True((new Vector3(60f, 80f, 0f) - compass.CompassSubgroup.GetChild(0).localPosition).magnitude < 0.001f);
            // After the map object is removed, two frames pass before its marker is gone.
            GameManager.Instance.World.ObjectOnMapRemove(EnumMapObjectType.SleepingBag, 1);
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            Assert.Equal(0, compass.CompassSubgroup.childCount);

            UIInput field = Child<UIInput>(ui.transform, "ServerName");
            // NGuiEdtGamePref ties a field to the preference it names: the server name is written
            // through, while the player password preference stays empty.
            field.gameObject.AddComponent<NGuiEdtGamePref>().gamePrefEnumStr = "ServerName";
            UIInput password = Child<UIInput>(ui.transform, "Password");
            password.gameObject.AddComponent<NGuiEdtGamePref>().gamePrefEnumStr = "PlayerPassword";
            EngineLoop.RunFrame();
            field.value = "Test Server";
            password.value = "secret";
            Assert.Equal("Test Server", GamePrefs.GetString(EnumGamePrefs.ServerName));
            Assert.Equal(string.Empty, GamePrefs.GetString(EnumGamePrefs.PlayerPassword));
            Child<UICheckbox>(ui.transform, "checkbox");
            Child<UIInput>(ui.transform, "Search").gameObject.AddComponent<NGuiEdtItemFulltextSearch>().GetComponent<UIInput>().value = "wood";
        }
        finally
        {
            GamePrefs.Set(EnumGamePrefs.ServerName, "My Game Host");
            LocalGame.Stop();
        }
    }

    [Fact]
    public void FlyMoveKeyButtonsTabbingFadeAndGameOptionRows()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            LocalPlayerUI ui = LocalPlayerUI.primaryUI;
            UICheckbox fly = Child<UICheckbox>(ui.transform, "Fly");
            // NGuiEditEntityMove ties the checkbox to the player's fly mode, and each click flips
            // it.
            fly.gameObject.AddComponent<NGuiEditEntityMove>();
            EngineLoop.RunFrame();
            Click(fly);
            Assert.True(player.IsFlyMode.Value);
            Click(fly);
            Assert.False(player.IsFlyMode.Value);
            Click(fly);
            Assert.True(player.IsFlyMode.Value);
            // In fly mode, holding W for one frame gives a forward motion of 0.025.
            Input.SetKey(KeyCode.W, true);
            EngineLoop.RunFrame();
            Input.SetKey(KeyCode.W, false);
            Assert.Equal(0.025f, player.motion.z, 4);

            UIButtonKeyBinding key = Child<UIButtonKeyBinding>(ui.transform, "Close");
            // Return pressed and released across two frames triggers the button, and
            // UIButtonActivate with state false deactivates its target panel.
            key.keyCode = KeyCode.Return;
            UIButtonActivate activate = key.gameObject.AddComponent<UIButtonActivate>();
            activate.target = Child<Transform>(ui.transform, "Panel").gameObject;
            activate.state = false;
            Input.SetKey(KeyCode.Return, true);
            EngineLoop.RunFrame();
            Input.SetKey(KeyCode.Return, false);
            EngineLoop.RunFrame();
            Assert.False(activate.target.activeSelf);

            UITabbingMono first = Child<UITabbingMono>(ui.transform, "First");
            first.nextInput = Child<UITabbingMono>(ui.transform, "Second");
            // Tab on a field selects its nextInput through the UI camera.
            first.SendMessage("OnKey", KeyCode.Tab);
            Assert.Same(first.nextInput.gameObject, ui.uiCamera.selectedObject);

            UILabel hint = Child<UILabel>(ui.transform, "Hint");
            // The hint stays inactive while the fade is added and given its widget; frames then
            // run until the fade deactivates the hint's object.
            hint.gameObject.SetActive(false);
            NGuiFade fade = hint.gameObject.AddComponent<NGuiFade>();
            fade.Widget = hint;
            hint.gameObject.SetActive(true);
            Assert.True(TestWorld.RunUntil(() => !fade.gameObject.activeSelf));

            MonoGameOptionPanel panel = Child<MonoGameOptionPanel>(ui.transform, "Options");
            GameObject categoryObject = new GameObject("Category");
            // The category object stays inactive until its button, label, grid and row prefab are
            // assigned, and is then activated with all of them in place.
            categoryObject.SetActive(false);
            categoryObject.transform.SetParent(panel.transform, false);
            MonoGameOptionCategory category = categoryObject.AddComponent<MonoGameOptionCategory>();
            category.btnToggleCategory = Child<NGuiButtonOnClickHandler>(categoryObject.transform, "Toggle");
            category.lblCategoryName = Child<UILabel>(categoryObject.transform, "Name");
            category.uiGrid = Child<UIGrid>(categoryObject.transform, "Grid");
            category.GameOptionItemPrefab = new GameObject("Row");
            category.GameOptionItemPrefab.AddComponent<MonoGameOptionRow>();
            categoryObject.SetActive(true);
            category.SetCategory(MonoGameOptionPanel.OptionCategory.Difficulty);
            GameObject row = category.SpawnGameOption(EnumGamePrefs.GameDifficulty, new MonoGameOptionPanel.GameOptionInfo { GamePref = EnumGamePrefs.GameDifficulty, TitleKey = "goDifficulty" }, true, null, panel);
            EngineLoop.RunFrame();
            // A new row starts hidden under a white category name; after the toggle click and a
            // difficulty change to 4, the row shows and the name turns (1, 1, 0.55).
            Assert.False(row.activeSelf);
            Assert.Equal(Color.white, category.lblCategoryName.color);
            Click(category.btnToggleCategory);
            GamePrefs.Set(EnumGamePrefs.GameDifficulty, 4);
            EngineLoop.RunFrame();
            Assert.True(row.activeSelf);
            Assert.Equal(new Color(1f, 1f, 0.55f), category.lblCategoryName.color);
        }
        finally
        {
            GamePrefs.Set(EnumGamePrefs.GameDifficulty, 2);
            Input.ResetInputAxes();
            LocalGame.Stop();
        }
    }
}
