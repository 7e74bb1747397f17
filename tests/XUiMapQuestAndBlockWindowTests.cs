/*
 * Drives XUi window controllers (map, quest, powered-block, popup menu, skills, trader stock,
 * vehicle, world list and others) inside a running local game. Each test goes through InLocalGame,
 * builds the view tree of one window group in code with LocalGame.Add and the small builders here
 * (Window, Label, Sprite, Button, Rows, Header), and opens the group. It then acts as a player
 * would: pressing views, scrolling, placing the mouse, holding keys and running engine frames.
 * Finally it asserts on label text, visibility, selection and the game state behind the window.
 * Several tests change process-wide statics (localization entries, preferences, weather, the
 * opaque texture atlas, input), and InLocalGame's finally block puts these back before stopping
 * the game.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The map, quest, powered-block and other XUi windows (popup menu, skills, trader stock, vehicle, world list...), each opened in the local game and used as a player would.</summary>
public class XUiMapQuestAndBlockWindowTests
{
    /// <summary>
    /// The game's XUi, read from LocalGame on every access so it always belongs to the game the
    /// current test started.
    /// </summary>
    private static XUi Xui
    {
        get { return LocalGame.Xui; }
    }

    /// <summary>
    /// Window manager of the primary player UI; it opens, closes and reports window groups by the
    /// id they were registered under with Xui.AddWindowGroup.
    /// </summary>
    private static GUIWindowManager Windows
    {
        get { return LocalPlayerUI.primaryUI.windowManager; }
    }

    /// <summary>Runs the test in the local game and stops the game after it, undoing what the tests set beside it.</summary>
    private static void InLocalGame(System.Action<EntityPlayerLocal> _test)
    {
        // The finally block runs even when an assertion inside the test throws, so a failing test
        // still leaves defaults for the next one.
        try
        {
            _test(LocalGame.Start());
        }
        finally
        {
            // The map stats test adds these two localization keys (the skills test adds the
            // second) and the dictionary is shared, so they are removed here rather than in each
            // test.
            Localization.dictionary.Remove("xuiDay");
            Localization.dictionary.Remove("xuiSkillRequirementFull");
            // The map stats test switches the temperature unit to Celsius; the preference is set
            // back to Fahrenheit.
            GamePrefs.Set(EnumGamePrefs.OptionsTempCelsius, false);
            // Clears the weather entry of the first biome after the weather packages a test has
            // processed.
            WeatherManager.biomeWeather[0] = null;
            // The material test swaps the diffuse texture and UV table of the shared opaque atlas,
            // so a fresh atlas replaces it.
            MeshDescription.meshes[MeshDescription.MESH_OPAQUE].textureAtlas = new TextureAtlas();
            // Input state is reset after tests that hold keys; the trader test leaves Left Shift
            // down.
            Input.ResetInputAxes();
            // The game is stopped last, after every global above has been restored.
            LocalGame.Stop();
        }
    }

    /// <summary>A window of the group whose controller is T.</summary>
    private static T Window<T>(XUiController _group, string _id) where T : XUiController, new()
    {
        // The window view is anchored CenterCenter, so child positions count from the screen
        // centre; SetMouse and the slider test place the mouse relative to that centre.
        XUiV_Window window = LocalGame.Add<T, XUiV_Window>(_group, _id);
        window.ParseAttribute("anchor", "CenterCenter", _group);
        // Add built the controller as a T, so the cast returns the typed controller of the new
        // window.
        return (T)window.Controller;
    }

    private static XUiV_Label Label(XUiController _parent, string _id, string _binding = null)
    {
        // A label with no binding is still added, because several controllers look their children
        // up by id when the group opens.
        XUiV_Label label = LocalGame.Add<XUiController, XUiV_Label>(_parent, _id);
        if (_binding != null)
        {
            // The BindingInfo is not stored; constructing it attaches the label's text to an
            // expression such as "{time}", whose fields the parent controller fills in.
            new BindingInfo(label, "text", _binding);
        }
        return label;
    }

    private static XUiV_Sprite Sprite(XUiController _parent, string _id)
    {
        return LocalGame.Add<XUiController, XUiV_Sprite>(_parent, _id);
    }

    /// <summary>A tile entity of type T for the block at the player's feet, in the world's chunk there.</summary>
    private static T BlockEntity<T>(EntityPlayer _player) where T : TileEntity
    {
        // The tile entity sits one block below the player's height of 60. For a player at (10.7,
        // 60, 10.2) the casts truncate to the block (10, 59, 10).
        Vector3i pos = new Vector3i((int)_player.position.x, 59, (int)_player.position.z);
        Chunk chunk = GameManager.Instance.World.GetChunkFromWorldPos(pos.x, pos.y, pos.z);
        // Each tile entity type used here has a constructor taking its chunk, so Activator can
        // build any of them from the same chunk argument.
        T te = (T)System.Activator.CreateInstance(typeof(T), chunk);
        // The entity stores its position local to the chunk, converted here from the world
        // position.
        te.localChunkPos = World.toBlock(pos);
        chunk.AddTileEntity(te);
        // Recording the player's entity id as the lock holder makes the block look opened by this
        // player; tests later assert that closing the window removes the entry.
        GameManager.Instance.lockedTileEntities[te] = _player.entityId;
        return te;
    }

    private static XUiC_WindowNonPagingHeader Header(XUiController _group)
    {
        // The header and the powered-block groups use the drag-and-drop window, and the trigger
        // test checks its InMenu flag, so one is created for the running XUi before the group
        // opens.
        Xui.dragAndDrop = new XUiC_DragAndDropWindow { xui = Xui };
        XUiC_WindowNonPagingHeader header = LocalGame.Add<XUiC_WindowNonPagingHeader>(_group, "header");
        // lblName is the label the header writes the block's or window's name into; tests read it
        // back by id.
        Label(header, "lblName");
        return header;
    }

    /// <summary>The player lets go of, presses and lets go of the activate key (bound to F here), a frame each.</summary>
    private static void PressActivate()
    {
        // Four frames: released, pressed, released, released. The trailing released frame is there
        // because windows see an input update one frame after it happens.
        PressKey(LocalPlayerUI.primaryUI.playerInput.PermanentActions.Activate, InControl.Key.F, KeyCode.F, false, true, false, false);
    }

    /// <summary>The action bound to the key; the key held or not, a frame each (the windows see the input's update a frame later).</summary>
    private static void PressKey(InControl.PlayerAction _action, InControl.Key _key, KeyCode _keyCode, params bool[] _pressed)
    {
        // Binding the key at press time means the test does not depend on whatever controls the
        // player profile loaded.
        _action.AddDefaultBinding(_key);
        foreach (bool pressed in _pressed)
        {
            // Each entry of _pressed sets the key and runs exactly one frame, so the array length
            // is the number of frames the press spans.
            Input.SetKey(_keyCode, pressed);
            EngineLoop.RunFrame();
        }
    }

    [Fact]
    public void WaypointRowsSelectPageAndInviteRowsMarkTheMapUnderTheirOwnKeys()
    {
        InLocalGame(player =>
        {
            // The player stands at (10, 60, 10) and the waypoints lie 10 blocks apart along x at x
            // = 20, 30 and 40. The first is therefore 10 m away, which the distance label asserts
            // as "10m".
            player.position = new Vector3(10f, 60f, 10f);
            for (int i = 0; i < 3; i++)
            {
                player.Waypoints.Add(new Waypoint { pos = new Vector3i(20 + 10 * i, 60, 10), name = "wp" + i, icon = "ui_game_symbol_bed" });
            }
            XUiController group = LocalGame.Group<XUiController>("map");
            XUiController grid = LocalGame.Add<XUiController>(group, "waypoints");
            XUiC_MapWaypointList list = LocalGame.Add<XUiC_MapWaypointList>(grid, "waypointTabList");
            XUiC_MapWaypointListEntry[] rows = new XUiC_MapWaypointListEntry[2];
            // Only two rows are built for three waypoints, so the list needs a second page to show
            // wp2.
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = LocalGame.Add<XUiC_MapWaypointListEntry>(grid, "row" + i);
                // EventOnPress makes the background button raise press events, which is what
                // LocalGame.Press delivers; a row is selected by pressing its background.
                LocalGame.Add<XUiController, XUiV_Button>(rows[i], "background").EventOnPress = true;
                foreach (string id in new[] { "sprite", "tracking" })
                {
                    Sprite(rows[i], id);
                }
                Label(rows[i], "name");
                Label(rows[i], "distance");
            }
            XUiController invites = LocalGame.Add<XUiController>(group, "invites");
            XUiC_MapInvitesList inviteList = LocalGame.Add<XUiC_MapInvitesList>(invites, "invitesTabList");
            XUiC_MapInvitesListEntry[] inviteRows = new XUiC_MapInvitesListEntry[2];
            for (int i = 0; i < inviteRows.Length; i++)
            {
                inviteRows[i] = LocalGame.Add<XUiC_MapInvitesListEntry>(invites, "invite" + i);
                LocalGame.Add<XUiController, XUiV_Button>(inviteRows[i], "background").EventOnPress = true;
                Sprite(inviteRows[i], "icon");
                Label(inviteRows[i], "name");
                Label(inviteRows[i], "distance");
            }
            // The group is opened only after every child exists, so the list controllers find
            // their rows when they initialise.
            LocalGame.Open(group);

            Assert.Equal(new[] { "wp0", "wp1" }, rows.Select(_r => _r.Name.Text));
            Assert.Equal("10m", rows[0].Distance.Text);
            // Pressing the second row selects the second waypoint and marks only that row as
            // selected.
            LocalGame.Press(rows[1].Background);
            Assert.Same(player.Waypoints[1], list.SelectedWaypoint);
            Assert.True(rows[1].Selected && !rows[0].Selected);
            // Scrolling down by one moves to page two, which holds wp2 and leaves the second row
            // blank.
            rows[0].Background.Controller.Scrolled(-1f);
            Assert.Equal(new[] { "wp2", string.Empty }, rows.Select(_r => _r.Name.Text));
            // Pressing the blank row keeps the earlier selection. Row 1 no longer shows as
            // selected because the selected waypoint now sits on the other page.
            LocalGame.Press(rows[1].Background);
            Assert.Same(player.Waypoints[1], list.SelectedWaypoint);
            Assert.False(rows[1].Selected);
            // Scrolling up returns to the first page.
            rows[0].Background.Controller.Scrolled(1f);
            Assert.Equal("wp0", rows[0].Name.Text);

            World world = GameManager.Instance.World;
            for (int i = 0; i < inviteRows.Length; i++)
            {
                // Invite rows are filled directly through Index and Waypoint, not through the
                // invites list, giving waypoints 100 blocks apart along x.
                inviteRows[i].Index = i;
                inviteRows[i].Waypoint = new Waypoint { pos = new Vector3i(100 * i, 60, 0), name = "invite" + i };
            }
            LocalGame.Press(inviteRows[0].Background);
            LocalGame.Press(inviteRows[1].Background);
            Assert.Same(inviteRows[1].Waypoint, inviteList.SelectedInvite);
            // After two presses the map holds exactly one marker with this key, so selecting the
            // second invite replaced the first invite's marker rather than adding another.
            Assert.Equal(new[] { int.MaxValue - 1L }, world.GetObjectOnMapList(EnumMapObjectType.MapMarker).Select(_o => _o.key));
        });
    }

    [Fact]
    public void MapStatsShowTheDayTheWeatherInTheChosenUnitAndTheHeight()
    {
        InLocalGame(player =>
        {
            XUiC_MapStats stats = LocalGame.Group<XUiC_MapStats>("mapStats");
            XUiV_Label time = Label(stats, "time", "{time}");
            XUiV_Label temperature = Label(stats, "temperature", "{temperature}");
            XUiV_Label wind = Label(stats, "wind", "{windspeed}");
            XUiV_Label elevation = Label(stats, "elevation", "{elevation}");
            // The format zero-pads hours and minutes, so day 3 at 7:30 reads "Day 3, 07:30".
            Localization.dictionary["xuiDay"] = "Day {0}, {1:00}:{2:00}";
            WeatherPackage weather = new WeatherPackage();
            weather.param[(int)WeatherCondition.WeatherParam.Temperature] = 72f;
            weather.param[(int)WeatherCondition.WeatherParam.Wind] = 12.4f;
            // The package carries 72 for temperature and 12.4 for wind; the labels show these
            // converted and rounded.
            WeatherManager.ProcessServerPackages(new[] { weather });
            // The assertion checks only the prefix "Day 3, 07:3", because the world clock may move
            // on by a minute while frames run.
            GameManager.Instance.World.worldTime = GameUtils.DayTimeToWorldTime(3, 7, 30);
            player.position.y = 60.4f;
            GamePrefs.Set(EnumGamePrefs.OptionsTempCelsius, false);
            LocalGame.Open(stats);
            // One frame lets the stats controller refresh its bound labels after opening.
            EngineLoop.RunFrame();
            Assert.StartsWith("Day 3, 07:3", time.Text);
            Assert.Equal("72°F", temperature.Text);
            // Wind 12.4 is shown as the whole number "12".
            Assert.Equal("12", wind.Text);
            // Height 60.4 is shown as "60.00m", so the fraction is dropped before the value is
            // formatted to two decimals.
            Assert.Equal("60.00m", elevation.Text);
            GamePrefs.Set(EnumGamePrefs.OptionsTempCelsius, true);
            EngineLoop.RunFrame();
            // With Celsius on, 72°F becomes (72 - 32) × 5 / 9 = 22.2, shown as "22°C" after the
            // next frame.
            Assert.Equal("22°C", temperature.Text);
        });
    }

    [Fact]
    public void MaterialInfoShowsThePaintTextureOfTheAtlasAndItsPerk()
    {
        InLocalGame(player =>
        {
            XUiC_MaterialInfoWindow info = LocalGame.Group<XUiC_MaterialInfoWindow>("materialInfo");
            XUiV_Texture texture = LocalGame.Add<XUiController, XUiV_Texture>(info, "materialTexture");
            XUiV_Label cost = Label(info, "cost", "{paintcost}");
            XUiV_Label perk = Label(info, "perk", "{materialskill} {perkpaintstate}");
            LocalGame.Open(info);
            // The window reads the shared opaque atlas, so the test writes its own texture and a
            // three-entry UV table into it; InLocalGame replaces the atlas afterwards.
            TextureAtlas atlas = MeshDescription.meshes[MeshDescription.MESH_OPAQUE].textureAtlas;
            atlas.diffuseTexture = new Texture2D(4, 4);
            atlas.uvMapping = new UVRectTiling[3];
            atlas.uvMapping[2].uv = new Rect(0.5f, 0f, 0.5f, 0.5f);
            // Texture ID 2 picks uvMapping[2], whose rect starts at x = 0.5, so the window's
            // texture shows that slice of the atlas texture.
            info.SetMaterial(new BlockTextureData { TextureID = 2, PaintCost = 3, LockedByPerk = "Miner69r" });
            Assert.Same(atlas.diffuseTexture, texture.Texture);
            Assert.Equal(0.5f, texture.UVRect.x);
            // The perk label joins the perk name with its state, "Miner69r True", and the cost
            // shows as "3".
            Assert.Equal(new[] { "3", "Miner69r True" }, new[] { cost.Text, perk.Text });
            info.SetMaterial(new BlockTextureData { TextureID = 0 });
            // Texture ID 0 sets the UV rect to WorldConstants.uvRectZero.
            Assert.Equal(WorldConstants.uvRectZero, texture.UVRect);
            info.SetMaterial(null);
            Assert.Null(texture.Texture);
            // With no material the texture is cleared, the cost label is empty and the perk line
            // keeps its separating space: " False".
            Assert.Equal(new[] { string.Empty, " False" }, new[] { cost.Text, perk.Text });
        });
    }

    [Fact]
    public void PopupMenuFitsItsRowsRunsTheClickedEntryAndClosesOnAClickOutside()
    {
        InLocalGame(player =>
        {
            XUiController group = LocalGame.Group<XUiController>("popupMenu");
            XUiC_PopupMenu menu = Window<XUiC_PopupMenu>(group, "popup");
            // The menu holds a grid named "content" inside another grid of the same name; the rows
            // go into the inner one.
            XUiController content = LocalGame.Add<XUiController, XUiV_Grid>(LocalGame.Add<XUiController, XUiV_Grid>(menu, "content").Controller, "content").Controller;
            XUiC_PopupMenuItem[] rows = new XUiC_PopupMenuItem[3];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = LocalGame.Add<XUiC_PopupMenuItem, XUiV_Button>(content, "item" + i).Controller as XUiC_PopupMenuItem;
                // Rows are buttons whose press events LocalGame.Press can deliver.
                rows[i].ViewComponent.EventOnPress = true;
                // The row label binding puts the colour style in front of the text, which is how
                // the asserts tell enabled rows from disabled ones.
                Label(rows[i], "textLabel", "{style}{text}");
                Sprite(rows[i], "icon");
            }
            // The frame and outline children are added so that the menu finds them when it sizes
            // itself.
            LocalGame.Add<XUiController>(menu, "frameOutline");
            LocalGame.Add<XUiController>(menu, "frame");
            LocalGame.Open(group);
            List<string> clicked = new List<string>();
            List<MenuItemEntry> items = new List<MenuItemEntry>
            {
                new MenuItemEntry { Text = "Drop", IsEnabled = true },
                new MenuItemEntry { Text = "Examine", IsEnabled = false }
            };
            // Each entry's click handler records its text, so clicked lists exactly the entries
            // that ran.
            items.ForEach(_i => _i.ItemClicked += _e => clicked.Add(_e.Text));
            menu.SetupItems(items, new Vector2i(5, 5));
            EngineLoop.RunFrame();
            Assert.True(menu.ViewComponent.IsVisible);
            // Two entries fill the first two of three rows; the third row is hidden.
            Assert.Equal(new[] { true, true, false }, rows.Select(_r => _r.ViewComponent.IsVisible));
            // Height is 43 per shown row plus 6 (2 × 43 + 6 = 92), and width is the menu's
            // computed MenuWidth plus 66.
            Assert.Equal(new Vector2i(menu.MenuWidth + 66, 2 * 43 + 6), menu.ViewComponent.Size);
            Assert.Equal("[FFFFFFFF]Drop", ((XUiV_Label)rows[0].GetChildById("textLabel").ViewComponent).Text);
            // The disabled "Examine" row is styled grey (808080) where the enabled row is white.
            Assert.StartsWith("[808080FF]", ((XUiV_Label)rows[1].GetChildById("textLabel").ViewComponent).Text);
            LocalGame.Press(rows[1].ViewComponent);
            // Pressing a disabled row does not run its click handler.
            Assert.Empty(clicked);
            // After that press the list handed to SetupItems is empty, so it has to be refilled
            // before the next setup.
            Assert.Empty(items);

            items.Add(new MenuItemEntry { Text = "Drop", IsEnabled = true });
            items[0].ItemClicked += _e => clicked.Add(_e.Text);
            // Setting the menu up twice with the same list still runs the handler only once, as
            // the single "Drop" in clicked shows.
            menu.SetupItems(items, new Vector2i(0, 0));
            menu.SetupItems(items, new Vector2i(0, 0));
            EngineLoop.RunFrame();
            LocalGame.Press(rows[0].ViewComponent);
            Assert.Equal(new[] { "Drop" }, clicked);
            EngineLoop.RunFrame();
            // Running the clicked entry hides the menu by the following frame.
            Assert.False(menu.ViewComponent.IsVisible);

            menu.SetupItems(new List<MenuItemEntry> { new MenuItemEntry { Text = "Drop" } }, new Vector2i(0, 0));
            EngineLoop.RunFrame();
            // A left-button release is queued on the UI camera with no menu row under it; after
            // two frames the open menu is hidden.
            LocalPlayerUI.primaryUI.uiCamera.buttonsUp.Add(UICamera.MouseButton.LeftButton);
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            Assert.False(menu.ViewComponent.IsVisible);
        });
    }

    [Fact]
    public void TriggerWindowHoldsTheTriggerUntilActivateClosesIt()
    {
        InLocalGame(player =>
        {
            // The tile entity starts locked by the player, so the test can check that closing the
            // window lets go of it.
            TileEntityPoweredTrigger trigger = BlockEntity<TileEntityPoweredTrigger>(player);
            XUiC_PowerTriggerWindowGroup group = LocalGame.Group<XUiC_PowerTriggerWindowGroup>("powerTrigger");
            XUiC_WindowNonPagingHeader header = Header(group);
            XUiC_CameraWindow camera = LocalGame.Add<XUiC_CameraWindow>(group, "camera");
            LocalGame.Add<XUiC_PowerTriggerOptions>(group, "options");
            // Registering the group's window group lets the window manager open it by its id.
            Xui.AddWindowGroup(group.WindowGroup);
            // The tile entity is handed to the group before opening; the group passes it on to the
            // camera window and marks it as being used.
            group.TileEntity = trigger;
            Windows.Open("powerTrigger", true);
            Assert.True(trigger.IsUserAccessing());
            Assert.Same(trigger, camera.TileEntity);
            Assert.Equal(Localization.Get(A.US.ZZ(282095)), ((XUiV_Label)header.GetChildById("lblName").ViewComponent).Text);
            // While the group is open, the drag-and-drop window reports that a menu is up.
            Assert.True(Xui.dragAndDrop.InMenu);

            // The activate key closes the window, clears user access, removes the lock entry and
            // takes the drag-and-drop window out of menu mode.
            PressActivate();
            Assert.False(Windows.IsWindowOpen("powerTrigger"));
            Assert.False(trigger.IsUserAccessing());
            Assert.False(GameManager.Instance.lockedTileEntities.ContainsKey(trigger));
            Assert.False(Xui.dragAndDrop.InMenu);

            Windows.Open("powerTrigger", true);
            // While the UI camera reports input focus, the same activate press leaves the window
            // open.
            LocalPlayerUI.primaryUI.uiCamera.inputHasFocus = true;
            PressActivate();
            Assert.True(Windows.IsWindowOpen("powerTrigger"));
        });
    }

    [Fact]
    public void SpotlightWindowNamesItsBlockAndLetsGoOfItOnClose()
    {
        InLocalGame(player =>
        {
            // A plain powered tile entity stands in for the spotlight; the header shows the name
            // of the block under it, "terrGrass".
            TileEntityPowered spotlight = BlockEntity<TileEntityPowered>(player);
            XUiC_PoweredSpotlightWindowGroup group = LocalGame.Group<XUiC_PoweredSpotlightWindowGroup>("spotlight");
            XUiC_WindowNonPagingHeader header = Header(group);
            Xui.AddWindowGroup(group.WindowGroup);
            group.TileEntity = spotlight;
            Windows.Open("spotlight", true);
            Assert.Equal("terrGrass", ((XUiV_Label)header.GetChildById("lblName").ViewComponent).Text);
            Assert.True(spotlight.IsUserAccessing());
            // Closing by id releases the block in both places: user access and the locked table.
            Windows.Close("spotlight");
            Assert.False(spotlight.IsUserAccessing());
            Assert.False(GameManager.Instance.lockedTileEntities.ContainsKey(spotlight));
        });
    }

    [Fact]
    public void RadialSlotHighlightsCaptionsAndScalesOverItsTween()
    {
        InLocalGame(player =>
        {
            XUiController group = LocalGame.Group<XUiController>("radial");
            XUiC_RadialEntry slot = Window<XUiC_RadialEntry>(group, "slot");
            Sprite(slot, "navbg");
            // Grey is the backing's starting colour, which un-highlighting must restore.
            Sprite(slot, "backing").Color = Color.gray;
            XUiV_Label caption = Label(slot, "selectedText");
            // The highlight colour is parsed from "r,g,b,a" byte values, so "255,0,0,255" becomes
            // Color.red.
            slot.ParseAttribute("highlightedcolor", "255,0,0,255", group);
            LocalGame.Open(group);
            XUiV_Sprite backing = (XUiV_Sprite)slot.GetChildById("backing").ViewComponent;
            slot.SetHighlighted(true);
            Assert.Equal(Color.red, backing.Color);
            slot.SetHighlighted(false);
            Assert.Equal(Color.gray, backing.Color);
            slot.SetText("Eat");
            Assert.True(caption.IsVisible);
            // An empty caption hides the caption label instead of showing blank text.
            slot.SetText(string.Empty);
            Assert.False(caption.IsVisible);
            Transform transform = slot.ViewComponent.UiTransform;
            // Passing true applies the scale at once, without a tween.
            slot.SetScale(2f, true);
            Assert.Equal(Vector3.one * 2f, transform.localScale);
            // Without the flag the scale tweens: one frame later it is still above 1 on its way
            // down from 2.
            slot.SetScale(1f);
            EngineLoop.RunFrame();
            Assert.True(transform.localScale.x > 1f);
            // Frames keep running, with 20 ms sleeps so game time advances, for 0.3 s; that bounds
            // the tween, after which the scale must be exactly 1.
            float end = Time.time + 0.3f;
            while (Time.time < end)
            {
                System.Threading.Thread.Sleep(20);
                EngineLoop.RunFrame();
            }
            Assert.Equal(Vector3.one, transform.localScale);
        });
    }

    [Fact]
    public void SliderBarJumpsToTheClickAndTheWheelStepsAtMostAStep()
    {
        InLocalGame(player =>
        {
            XUiController group = LocalGame.Group<XUiController>("slider");
            XUiC_Slider slider = Window<XUiC_Slider>(group, "slider");
            XUiV_Rect bar = LocalGame.Add<XUiC_SliderBar, XUiV_Rect>(slider, "bar");
            // The bar starts 100 units right of the slider's origin and is 200 wide, so it covers
            // x = 100 to 300 in the window.
            bar.Position = new Vector2i(100, 0);
            bar.Size = new Vector2i(200, 20);
            bar.EventOnPress = true;
            LocalGame.Add<XUiController>(slider, "thumb");
            LocalGame.Open(group);
            // The mouse is 150 UI units right of the centre-anchored window, 50 units into the
            // 200-wide bar, so the click sets 50 / 200 = 0.25.
            LocalPlayerUI.primaryUI.uiCamera.mousePosition = new Vector2(Screen.width / 2f + 150f * XUi.GetPixelRatioFactor(), Screen.height / 2f);
            LocalGame.Press(bar);
            Assert.Equal(0.25f, slider.Value, 3);
            // The thumb is placed at the bar start plus value × width: 100 + 0.25 × 200 = 150.
            Assert.Equal(150, slider.GetChildById("thumb").ViewComponent.Position.x);
            // A wheel delta of 5 moves the value by only one step of 0.1, from 0.25 to 0.35.
            bar.Controller.Scrolled(5f);
            Assert.Equal(0.35f, slider.Value, 3);
            // A delta of -0.05 is smaller than a step and moves the value by exactly that much,
            // from 0.35 to 0.3.
            bar.Controller.Scrolled(-0.05f);
            Assert.Equal(0.3f, slider.Value, 3);
        });
    }

    [Fact]
    public void ServiceInfoShowsTheServicesStatsAndActionsAndTellsItOfItsVisibility()
    {
        InLocalGame(player =>
        {
            // The vending machine needs no chunk here; it only supplies trader data for the rent
            // service through the XUi trader.
            TileEntityVendingMachine machine = new TileEntityVendingMachine(null);
            machine.TraderData.TraderID = 2;
            Xui.Trader.TraderTileEntity = machine;
            XUiController group = LocalGame.Group<XUiController>("service");
            XUiC_ServiceInfoWindow info = Window<XUiC_ServiceInfoWindow>(group, "info");
            foreach (string id in new[] { "icon", "price", "quality", "description" })
            {
                // These children are only looked up by id; their contents are not asserted.
                LocalGame.Add<XUiController>(info, id);
            }
            XUiV_Label name = Label(info, "name", "{name}: {price}");
            XUiV_Label stats = Label(info, "stats", "{stats}");
            XUiC_ItemActionList actions = LocalGame.Add<XUiC_ItemActionList>(info, "itemActions");
            LocalGame.Add<XUiC_ItemActionEntry, XUiV_Button>(actions, "action0");
            Xui.AddWindowGroup(group.WindowGroup);
            List<bool> shown = new List<bool>();
            // VisibleChangedHandler appends every visibility change the window reports, so shown
            // records the calls in order.
            InGameService rent = new InGameService { ServiceType = InGameService.InGameServiceTypes.VendingRent, Name = "rent", Price = 100, VisibleChangedHandler = shown.Add };
            // Passing the info window itself as the second argument; the window must have its
            // service before it opens.
            info.SetInfo(rent, info);
            Windows.Open("service", true);
            Assert.Equal("rent: 100", name.Text);
            // Localization keys without dictionary entries appear as their own names, so the stats
            // text shows the rent price, rent length and hours left as keys with the numbers 100
            // and 3.
            Assert.Equal("xtTraderInfoRentPrice 100\nxtRentTimeLong 3 vendingRentDaysLabel\nlblRentTimeLeft 3xuiStatModifierTimeHours  \n", stats.Text);
            // A rent service offers a single action, a rent entry.
            Assert.IsType<ServiceActionEntryRent>(actions.ItemActionEntries.Single());
            // Opening reported the window as visible exactly once.
            Assert.Equal(new[] { true }, shown);
        });
    }

    [Fact]
    public void VehicleWindowShowsTheVehicleItsPartsAndBagAndClosesWhenMounted()
    {
        InLocalGame(player =>
        {
            // The vehicle is a bare component on a new GameObject; its class and parts come from
            // the "minibike" entity class.
            EntityVehicle vehicle = new GameObject("minibike").AddComponent<EntityVehicle>();
            vehicle.entityClass = EntityClass.FromString("minibike");
            vehicle.PopulatePartData();
            // An ordinary item is put in the battery part so that exactly one part stack is
            // non-empty.
            vehicle.GetVehicle().FindPart<VPBattery>().SetItemValue(ItemClass.GetItem("resourceRockSmall"));
            vehicle.bag.SetSlot(0, LocalGame.Stack("resourceWood", 3));
            XUiC_VehicleWindowGroup group = LocalGame.Group<XUiC_VehicleWindowGroup>(XUiC_VehicleWindowGroup.ID);
            XUiC_WindowNonPagingHeader header = Header(group);
            LocalGame.Add<XUiC_VehicleFrameWindow>(group, "frame");
            XUiC_VehicleContainer bag = LocalGame.Add<XUiC_VehicleContainer>(group, "bag");
            XUiC_ItemStack[] slots = { LocalGame.Add<XUiC_ItemStack>(bag, "slot0"), LocalGame.Add<XUiC_ItemStack>(bag, "slot1") };
            XUiV_Label speed = Label(LocalGame.Add<XUiC_VehicleStats>(group, "stats"), "speed", "{maxspeed}");
            XUiC_VehiclePartStackGrid partGrid = LocalGame.Add<XUiC_VehiclePartStackGrid>(group, "parts");
            // One part stack view is added per vehicle part, in the order of the vehicle's part
            // list.
            XUiC_BasePartStack[] parts = vehicle.GetVehicle().Parts.Select(_p => LocalGame.Add<XUiC_BasePartStack>(partGrid, "part")).ToArray();
            Xui.AddWindowGroup(group.WindowGroup);
            // The vehicle is handed to the group before opening, and the open binds the player to
            // it as the interacting player.
            group.CurrentVehicleEntity = vehicle;
            Windows.Open(XUiC_VehicleWindowGroup.ID, true);
            Assert.Equal("xuiVehicle", ((XUiV_Label)header.GetChildById("lblName").ViewComponent).Text);
            Assert.Equal("9", speed.Text);
            // Of the five part stacks only the last, the battery, is filled, and it shows the item
            // placed in it.
            Assert.Equal(new[] { true, true, true, true, false }, parts.Select(_p => _p.ItemStack.IsEmpty()));
            Assert.Equal("resourceRockSmall", parts[4].ItemStack.itemValue.ItemClass.GetItemName());
            Assert.Equal(3, slots[0].ItemStack.count);
            Assert.Same(player, vehicle.InteractingPlayer);
            // Putting a stack into the second bag slot writes through to the vehicle's bag, not
            // the player's bag.
            slots[1].ItemStack = LocalGame.Stack("resourceRockSmall", 2);
            Assert.Equal(2, vehicle.bag.GetSlots()[1].count);
            Assert.True(player.bag.GetSlots()[1].IsEmpty());

            // Mounting the player on the vehicle closes the window on the next frame and clears
            // the XUi's vehicle.
            vehicle.AttachedEntities = player;
            EngineLoop.RunFrame();
            Assert.False(Windows.IsWindowOpen(XUiC_VehicleWindowGroup.ID));
            Assert.Null(Xui.vehicle);
        });
    }

    /// <summary>The player presses and lets go of the menu's submit key (bound to Return here), a frame each.</summary>
    private static void PressSubmit()
    {
        // Three frames: pressed, released, and one more so the windows see the release.
        PressKey(LocalPlayerUI.primaryUI.playerInput.GUIActions.Submit, InControl.Key.Return, KeyCode.Return, true, false, false);
    }

    private static void SetMouse(float _x, float _y)
    {
        float factor = XUi.GetPixelRatioFactor();
        // Offsets are in UI units from the screen centre and are scaled by the pixel ratio into
        // screen pixels, matching the CenterCenter anchor that Window sets.
        LocalPlayerUI.primaryUI.uiCamera.mousePosition = new Vector2(Screen.width / 2f + _x * factor, Screen.height / 2f + _y * factor);
    }

    [Fact]
    public void MapPopupSetsTheMarkerOrMakesANamedWaypointWithTheChosenIcon()
    {
        InLocalGame(player =>
        {
            // The player stands at (10, 60, 10), the point the map centres on.
            player.position = new Vector3(10f, 60f, 10f);
            XUiController group = LocalGame.Group<XUiController>("map");
            XUiV_Window area = LocalGame.Add<XUiC_MapArea, XUiV_Window>(group, "mapArea");
            area.ParseAttribute("anchor", "CenterCenter", group);
            // The map area must raise press events for the right-click to open its popup.
            area.EventOnPress = true;
            XUiController popup = Window<XUiController>(group, "mapPopupWindow");
            XUiController list = LocalGame.Add<XUiC_MapPopupList, XUiV_Grid>(popup, "list").Controller;
            XUiV_Button[] entries = { LocalGame.Add<XUiC_MapPopupEntry, XUiV_Button>(list, "set"), LocalGame.Add<XUiC_MapPopupEntry, XUiV_Button>(list, "icons") };
            XUiController subPopup = Window<XUiController>(group, "mapSubPopupWindow");
            subPopup.ViewComponent.Size = new Vector2i(200, 100);
            XUiController icons = LocalGame.Add<XUiC_MapSubPopupList>(subPopup, "icons");
            XUiV_Button[] iconRows = new XUiV_Button[2];
            for (int i = 0; i < iconRows.Length; i++)
            {
                XUiController row = LocalGame.Add<XUiController>(icons, "row" + i);
                iconRows[i] = LocalGame.Add<XUiC_MapSubPopupEntry, XUiV_Button>(row, "entry");
                Sprite(row, "icon");
            }
            XUiController nameBox = Window<XUiController>(group, "enterWaypointName");
            LocalGame.Add<XUiC_MapEnterWaypoint>(nameBox, "enter");
            XUiC_TextInput input = LocalGame.Add<XUiC_TextInput>(nameBox, "searchText");
            foreach (XUiV_Button button in entries.Concat(iconRows))
            {
                button.EventOnPress = true;
            }
            LocalGame.Open(group);
            // The popup stays hidden until the map is right-clicked.
            Assert.False(popup.ViewComponent.IsVisible);
            // Opening fills the icon rows from the waypoint icon set; the second row's icon is the
            // saw.
            Assert.Equal("ui_game_symbol_saw", ((XUiV_Sprite)iconRows[1].Controller.Parent.GetChildById("icon").ViewComponent).SpriteName);

            SetMouse(100f, 50f);
            // Queuing a right-button release on the UI camera makes the next press on the map
            // count as a right-click.
            LocalPlayerUI.primaryUI.uiCamera.buttonsUp.Add(UICamera.MouseButton.RightButton);
            LocalGame.Press(area);
            Assert.True(popup.ViewComponent.IsVisible);
            // The popup appears at the clicked point, (100, 50) from the centre.
            Assert.Equal(new Vector2i(100, 50), popup.ViewComponent.Position);
            LocalGame.Press(entries[0]);
            // The marker lands at the player's x plus 100 and z plus 50 (110, 60, 60), the same
            // offset as the click.
            Assert.Equal(new Vector3(110f, 60f, 60f), GameManager.Instance.World.GetObjectOnMapList(EnumMapObjectType.MapMarker).Single().GetPosition());
            // Choosing an entry hides the popup.
            Assert.False(popup.ViewComponent.IsVisible);

            LocalGame.Press(area);
            // The icons entry opens the sub-popup, placed at (299, 4).
            LocalGame.Press(entries[1]);
            Assert.Equal(new Vector2i(299, 4), subPopup.ViewComponent.Position);
            LocalGame.Press(iconRows[1]);
            // Choosing an icon opens the name box, placed at (342, -39).
            Assert.Equal(new Vector2i(342, -39), nameBox.ViewComponent.Position);
            input.Text = "Cache";
            // Submitting the name creates one waypoint at the clicked point with the chosen icon,
            // then hides both the name box and the sub-popup.
            PressSubmit();
            Waypoint waypoint = player.Waypoints.Single();
            Assert.Equal(new[] { "Cache", "ui_game_symbol_saw", "110, 60, 60" }, new[] { waypoint.name, waypoint.icon, waypoint.pos.ToString() });
            Assert.False(nameBox.ViewComponent.IsVisible || subPopup.ViewComponent.IsVisible);
        });
    }

    [Fact]
    public void RoadParametersShowAndTakeOnlyWhatParses()
    {
        // The road creator's axiom and level are statics that InLocalGame does not reset, so they
        // are saved here and restored in the inner finally.
        string axiom = RWG2.MathUtils.RoadCreator.Axiom;
        int level = RWG2.MathUtils.RoadCreator.Level;
        InLocalGame(player =>
        {
            try
            {
                XUiController group = LocalGame.Group<XUiController>("rwg");
                XUiC_RWGLSystem window = Window<XUiC_RWGLSystem>(group, "lsystem");
                XUiC_TextInput[] inputs = { LocalGame.Add<XUiC_TextInput>(window, "axiom"), LocalGame.Add<XUiC_TextInput>(window, "mod"), LocalGame.Add<XUiC_TextInput>(window, "level") };
                LocalGame.Open(group);
                // On opening, the axiom input shows the current axiom.
                Assert.Equal(axiom, inputs[0].Text);
                inputs[0].Text = "F+F-F";
                // "4" parses and is taken as the level; "4x" does not parse, so the level stays 4.
                inputs[2].Text = "4";
                inputs[2].Text = "4x";
                Assert.Equal("F+F-F", RWG2.MathUtils.RoadCreator.Axiom);
                Assert.Equal(4, RWG2.MathUtils.RoadCreator.Level);
            }
            finally
            {
                RWG2.MathUtils.RoadCreator.Axiom = axiom;
                RWG2.MathUtils.RoadCreator.Level = level;
            }
        });
    }

    [Fact]
    public void SignEditorWritesThroughToTheSignAndLetsItGoOnClose()
    {
        InLocalGame(player =>
        {
            TileEntitySign sign = BlockEntity<TileEntitySign>(player);
            // The sign text is set without the network flag.
            sign.SetText("Hi", false);
            // The sign is marked as being used before the editor opens, as it would be after a
            // player activated it.
            sign.SetUserAccessing(true);
            XUiController group = LocalGame.Group<XUiController>("signEditor");
            XUiC_SignWindow editor = Window<XUiC_SignWindow>(group, "sign");
            XUiV_Button ok = LocalGame.Add<XUiController, XUiV_Button>(editor, "clickable");
            ok.EventOnPress = true;
            XUiC_TextInput input = LocalGame.Add<XUiC_TextInput>(editor, "text");
            Xui.AddWindowGroup(group.WindowGroup);
            // The sign is handed to the editor before the open, so the input shows its text
            // straight away.
            editor.SetTileEntitySign(sign);
            Windows.Open("signEditor", true);
            Assert.Equal("Hi", input.Text);
            input.Text = "Keep out";
            // Typing writes through to the sign at once, before any confirm button is pressed.
            Assert.Equal("Keep out", sign.GetText());
            // The chunk's modified flag is cleared so that the assertion below shows the confirm
            // press marking the chunk as changed.
            sign.GetChunk().isModified = false;
            // Confirming closes the editor and lets go of the sign both ways: user access and the
            // locked table.
            LocalGame.Press(ok);
            Assert.False(Windows.IsWindowOpen("signEditor"));
            Assert.True(sign.GetChunk().isModified);
            Assert.False(sign.IsUserAccessing() || GameManager.Instance.lockedTileEntities.ContainsKey(sign));
        });
    }

    [Fact]
    public void SkillsMenuListsPagesAndSelectsSkillsAndBuysALevelOfTheSelectedOne()
    {
        InLocalGame(player =>
        {
            // The two-value format makes a requirement read as "<skill> <level>", as in "Mining
            // 1".
            Localization.dictionary["xuiSkillRequirementFull"] = "{0} {1}";
            XUiC_SkillWindowGroup group = LocalGame.Group<XUiC_SkillWindowGroup>("skills");
            XUiC_SkillListWindow listWindow = Window<XUiC_SkillListWindow>(group, "skillList");
            XUiC_Paging pager = LocalGame.Add<XUiC_Paging>(listWindow, "pager");
            LocalGame.Add<XUiC_CategoryList>(listWindow, "categories");
            XUiC_SkillList list = LocalGame.Add<XUiC_SkillList>(listWindow, "list");
            // The list gets one row, so each pager page shows a single skill.
            XUiC_SkillEntry row = LocalGame.Add<XUiC_SkillEntry, XUiV_Button>(list, "row").Controller as XUiC_SkillEntry;
            row.ViewComponent.EventOnPress = true;
            XUiV_Label phrase = Label(row, "phrase", "{barrelname} {skillcostphrase} {missingrequirementsstring}");
            XUiC_SkillInfoWindow info = Window<XUiC_SkillInfoWindow>(group, "skillInfo");
            Label(info, "levelLabel");
            LocalGame.Add<XUiController, XUiV_Button>(info, "btnIncrement");
            LocalGame.Add<XUiController, XUiV_Button>(info, "btnDecrement");
            XUiC_ItemActionList actions = LocalGame.Add<XUiC_ItemActionList>(info, "actions");
            LocalGame.Add<XUiC_ItemActionEntry, XUiV_Button>(actions, "action0");
            Skill mining = player.Skills.GetSkillByName("Mining");
            // Marking Mining passive makes its cost phrase the passive one.
            mining.IsPassive = true;
            LocalGame.Open(group);
            Assert.Same(mining, row.Skill);
            Assert.Equal("Mining xuiSkillCostPassive xuiSkillSomethingMissing", phrase.Text);
            pager.PageUp();
            // One page up shows the perk Miner69r, with Mining level 1 as its requirement.
            Assert.Equal("Miner69r xuiSkillCostPerk Mining 1", phrase.Text);
            LocalGame.Press(row.ViewComponent);
            // A frame runs after the press so the info window picks up the row's skill.
            EngineLoop.RunFrame();
            Assert.Equal("Miner69r", info.CurrentSkill.Name);
            pager.PageUp();
            pager.PageUp();
            // After the further page-ups the pager stands on page 2, showing Toolsmithing.
            Assert.Equal(2, pager.CurrentPageNumber);
            Assert.Equal("Toolsmithing xuiSkillCostCraft xuiSkillSomethingMissing", phrase.Text);
            pager.PageDown();
            pager.PageDown();
            // Paging back down twice returns to Mining, and pressing the row selects it for the
            // info window.
            LocalGame.Press(row.ViewComponent);
            EngineLoop.RunFrame();
            player.SkillPoints = 1;
            // With one skill point, the action list is rebuilt so the purchase entry reflects what
            // the player can now afford.
            actions.RefreshActionList();
            // Buying spends the point and raises Mining to level 1.
            LocalGame.Press<SkillActionEntryPurchase>(actions);
            Assert.Equal(1, mining.Level);
        });
    }

    [Fact]
    public void SpawnerListShowsTheGroupsSortedAndFilteredBySearch()
    {
        InLocalGame(player =>
        {
            XUiController group = LocalGame.Group<XUiController>("spawners");
            XUiC_SpawnersList list = Window<XUiC_SpawnersList>(group, "list");
            XUiC_SpawnersListEntry[] rows = { LocalGame.Add<XUiC_SpawnersListEntry>(list, "row0"), LocalGame.Add<XUiC_SpawnersListEntry>(list, "row1") };
            XUiC_TextInput search = LocalGame.Add<XUiC_TextInput>(list, "search");
            LocalGame.Open(group);
            EngineLoop.RunFrame();
            // A row without an entry yields null, so blank rows show up in the assertions as null.
            System.Func<string[]> shown = () => rows.Select(_r => _r.GetEntry() == null ? null : ((XUiC_SpawnersList.SpawnerEntry)_r.GetEntry()).name).ToArray();
            // The spawner groups are listed in name order, two per page.
            Assert.Equal(new[] { "GroupBloodMoon", "GroupGenericZombie" }, shown());
            // The search matches regardless of case, "zomb" matching GroupGenericZombie, and the
            // list applies it on the next frame.
            search.Text = "zomb";
            EngineLoop.RunFrame();
            Assert.Equal(new[] { "GroupGenericZombie", null }, shown());
        });
    }

    [Fact]
    public void TraderGridFillsEveryCellOfItsRowsAndColumnsAPageAtATime()
    {
        InLocalGame(player =>
        {
            // A research group with a result window is registered before the trader group is
            // built.
            XUiController research = LocalGame.Group<XUiController>("windowResearch");
            LocalGame.Add<XUiC_InfoWindow>(research, "resultWindow");
            Xui.AddWindowGroup(research.WindowGroup);
            XUiController group = LocalGame.Group<XUiController>("trader");
            XUiV_Grid grid = LocalGame.Add<XUiC_TraderItemList, XUiV_Grid>(Window<XUiController>(group, "stock"), "grid");
            // The grid is 2 × 2, so a page holds four cells.
            grid.Rows = 2;
            grid.Columns = 2;
            XUiC_TraderItemList list = (XUiC_TraderItemList)grid.Controller;
            XUiC_TraderItemEntry[] cells = new XUiC_TraderItemEntry[4];
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i] = LocalGame.Add<XUiC_TraderItemEntry, XUiV_Button>(list, "cell" + i).Controller as XUiC_TraderItemEntry;
                cells[i].ViewComponent.EventOnPress = true;
            }
            XUiC_ItemInfoWindow info = LocalGame.Add<XUiC_ItemInfoWindow>(group, "info");
            XUiC_Counter counter = LocalGame.Add<XUiC_Counter>(info, "counter");
            LocalGame.Add<XUiC_ItemActionList>(info, "itemActionsTrading");
            LocalGame.Open(group);
            // Eight stacks of 1 to 8 items, so each cell's count shows which stock index it holds.
            ItemStack[] stock = Enumerable.Range(0, 8).Select(_i => LocalGame.Stack("foodCanBeef", _i + 1)).ToArray();
            list.SetItems(stock, Enumerable.Range(0, 8).ToList());
            Assert.Equal(new[] { 1, 2, 3, 4 }, cells.Select(_c => _c.Item.count));
            // With Left Shift held, pressing a cell sets the counter to its maximum of 3.
            Input.SetKey(KeyCode.LeftShift, true);
            counter.MaxCount = 3;
            LocalGame.Press(cells[1].ViewComponent);
            Assert.Same(stock[1], list.CurrentItem);
            Assert.Equal(3, counter.Count);
            // Page 1 followed by a fresh SetItems shows stock 5 to 8 and drops the selection.
            list.Page = 1;
            list.SetItems(stock, Enumerable.Range(0, 8).ToList());
            Assert.Equal(new[] { 5, 6, 7, 8 }, cells.Select(_c => _c.Item.count));
            Assert.Null(list.SelectedEntry);
        });
    }

    [Fact]
    public void WorldListShowsTheWorldsOfTheWorldsFolderAndSelectsByName()
    {
        InLocalGame(player =>
        {
            XUiController group = LocalGame.Group<XUiController>("worlds");
            XUiC_WorldList list = Window<XUiC_WorldList>(group, "list");
            XUiC_WorldListEntry[] rows = { LocalGame.Add<XUiC_WorldListEntry>(list, "row0"), LocalGame.Add<XUiC_WorldListEntry>(list, "row1") };
            XUiV_Label name = Label(rows[0], "name", "{name}");
            XUiC_TextInput search = LocalGame.Add<XUiC_TextInput>(list, "search");
            // A flat level named "Atoll" is created so the worlds folder holds a name that sorts
            // before "Flatland".
            GameUtils.CreateEmptyFlatLevel("Atoll", 512);
            LocalGame.Open(group);
            EngineLoop.RunFrame();
            Assert.Equal(new[] { "Atoll", "Flatland" }, rows.Select(_r => ((XUiC_WorldList.WorldListEntry)_r.GetEntry()).name));
            // Selecting by name ignores case: "valley" finds Valley and the bound name label shows
            // it.
            Assert.True(list.SelectByName("valley"));
            Assert.Equal("Valley", name.Text);
            // The search "land" leaves only Flatland. Valley can then no longer be selected, the
            // second row is blank and the label shows Flatland.
            search.Text = "land";
            EngineLoop.RunFrame();
            Assert.False(list.SelectByName("Valley"));
            Assert.Null(rows[1].GetEntry());
            Assert.Equal("Flatland", name.Text);
        });
    }

    [Fact]
    public void RecipeRowShowsItsRecipeItsFavouriteAndTheStationThatMakesIt()
    {
        InLocalGame(player =>
        {
            XUiC_CraftingWindowGroup group = LocalGame.Group<XUiC_CraftingWindowGroup>("crafting");
            XUiC_RecipeList recipes = LocalGame.Add<XUiC_RecipeList>(group, "recipes");
            XUiV_Label[] texts = new XUiV_Label[2];
            for (int i = 0; i < texts.Length; i++)
            {
                XUiC_RecipeEntry entry = LocalGame.Add<XUiC_RecipeEntry>(recipes, "entry" + i);
                Sprite(entry, "background");
                texts[i] = Label(entry, "text", "{name} {isfavorite} {unlock_requirement}");
            }
            LocalGame.Open(group);
            // The list is filtered to recipes that use a small rock; terrStone is the second row,
            // not a favourite, and unlocked by smelting.
            recipes.SetRecipeDataByIngredientStack(LocalGame.Stack("resourceRockSmall", 1));
            Assert.Equal("terrStone False xuiSmelt", texts[1].Text);
            Recipe stone = recipes.CurrentRecipes.Find(_r => _r.GetName() == "terrStone");
            // Marking terrStone as a favourite and refreshing moves it to the first row.
            CraftingManager.ToggleFavoriteRecipe(stone);
            recipes.RefreshCurrentRecipes();
            Assert.Equal("terrStone True xuiSmelt", texts[0].Text);
            // The favourite is toggled back because favourites live in the crafting manager, which
            // InLocalGame does not reset.
            CraftingManager.ToggleFavoriteRecipe(stone);
        });
    }

    private static XUiV_Button Button(XUiController _parent, string _id)
    {
        XUiV_Button button = LocalGame.Add<XUiController, XUiV_Button>(_parent, _id);
        // Every button made here raises press events, so LocalGame.Press can click it.
        button.EventOnPress = true;
        return button;
    }

    private static T[] Rows<T>(XUiController _parent, int _count) where T : XUiController, new()
    {
        // Rows are named row0, row1, ... and each is a button view carrying a T controller.
        return Enumerable.Range(0, _count).Select(_i => LocalGame.Add<T, XUiV_Button>(_parent, "row" + _i).Controller as T).ToArray();
    }

    [Fact]
    public void QuestJournalListsPagesSelectsTracksAndRemovesTheQuestsWithTheirObjectivesAndChainedRewards()
    {
        InLocalGame(player =>
        {
            // Three quests with two list rows means the journal needs two pages.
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
            // The objectives window is created inline; its title label is the window's only kept
            // handle, and the objectives list is added to the same window through the label's
            // parent.
            XUiV_Label title = Label(Window<XUiC_QuestObjectivesWindow>(group, "objectives"), "title", "{label_title}");
            XUiC_QuestObjectiveEntry[] objectives = Rows<XUiC_QuestObjectiveEntry>(LocalGame.Add<XUiC_QuestObjectiveList>(title.Controller.Parent, "list"), 2);
            XUiC_QuestRewardEntry[] rewards = Rows<XUiC_QuestRewardEntry>(LocalGame.Add<XUiC_QuestRewardList>(Window<XUiC_QuestRewardsWindow>(group, "rewards"), "list"), 2);
            Window<XUiC_QuestDescriptionWindow>(group, "description");
            LocalGame.Open(group);
            // Two frames run before reading, so the list, the selection of the first quest and the
            // objectives window all fill.
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            Assert.Equal(new[] { "First steps", "Cure the infection" }, entries.Select(_e => QuestClass.GetQuest(_e.Quest.ID).Name));
            Assert.Equal("First steps", title.Text);
            Assert.Equal(new[] { "apparelShirt", "meleeToolStoneAxe" }, objectives.Select(_o => _o.Objective.ID));
            LocalGame.Press(entries[1].ViewComponent);
            EngineLoop.RunFrame();
            Assert.Equal("Cure the infection", title.Text);
            // The infection quest's first reward is a follow-up quest, and it has no second reward
            // to show.
            Assert.IsType<RewardQuest>(rewards[0].Reward);
            Assert.Null(rewards[1].Reward);
            // Tracking sets the selected quest on the XUi's quest tracker.
            LocalGame.Press(track);
            Assert.Same(entries[1].Quest, LocalGame.Xui.QuestTracker.TrackedQuest);

            LocalGame.Press(next);
            EngineLoop.RunFrame();
            // The next page holds the third quest alone.
            Assert.Equal("quest_treasure", entries[0].Quest.ID);
            LocalGame.Press(previous);
            // Going back a page and searching "Find" leaves only the treasure quest; the second
            // row is blank.
            search.Text = "Find";
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            Assert.Equal(new[] { "quest_treasure", null }, entries.Select(_e => _e.Quest == null ? null : _e.Quest.ID));
            LocalGame.Press(entries[0].ViewComponent);
            // Removing the selected quest leaves two quests in the journal.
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
            // With nothing tracked the quest name is empty, and the label shows only the space and
            // the line spacing 85.
            Assert.Equal(" 85", name.Text);
            Quest quest = QuestClass.CreateQuest("quest_firstSteps");
            player.QuestJournal.AddQuest(quest);
            // Tracking a quest shows its name and the spacing 108, and fills the objective rows
            // from its objectives after two frames.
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
            // Attaching the player to a vehicle hides the toolbelt on the next frame.
            player.AttachedToEntity = new GameObject("minibike").AddComponent<EntityVehicle>();
            EngineLoop.RunFrame();
            Assert.False(toolbelt.ViewComponent.IsVisible);
            player.AttachedToEntity = null;
            // After detaching, killing the player keeps the toolbelt hidden.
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
            // An autoTurret block is placed at the feet; the tile entity is added without a lock
            // entry, unlike BlockEntity, and the header shows the block's name.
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
            // The lock label starts in its unlocked state, and zombies are the only selected
            // target.
            Assert.Equal("xuiRequestToolsUnlocked", lockState.Text);
            Assert.True(zombies.Selected && !self.Selected);
            LocalGame.Press(self);
            LocalGame.Press(zombies);
            // After toggling self and then zombies, the trap's target type is 5.
            Assert.Equal(5, trap.TargetType);
            LocalGame.Press(locked);
            // After the first lock press the trap is unlocked, so ammo can be loaded.
            Assert.False(trap.IsLocked);
            slots[1].ItemStack = LocalGame.Stack("resourceRockSmall", 10);
            // Ten rocks in the second ammo slot write through to the trap's slot and its ammo
            // count.
            Assert.Equal(10, trap.AmmoCount);
            Assert.Equal(10, trap.ItemSlots[1].count);
            LocalGame.Press(locked);
            // The second lock press locks the trap and sets the tool lock on every ammo slot.
            Assert.True(trap.IsLocked && slots.All(_s => _s.ToolLock));
            // Destroying the tile entity closes its window and clears user access.
            trap.OnDestroy();
            Assert.False(Windows.IsWindowOpen(XUiC_PowerRangedTrapWindowGroup.ID));
            Assert.False(trap.IsUserAccessing());
        });
    }
}
