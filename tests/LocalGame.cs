using UnityEngine;
using Xunit;

/// <summary>The client's local game for a test: the client signed in, its game started from the menu as the create-world dialog starts it.</summary>
public static class LocalGame
{
    /// <summary>The local player, spawned in the client's own game.</summary>
    public static EntityPlayerLocal Start()
    {
        TestWorld.UseTempDataPath();
        TestWorld.SetPlatformSignedIn(true);
        GamePrefs.Set(EnumGamePrefs.GameWorld, "Flatland");
        GamePrefs.Set(EnumGamePrefs.GameName, "Local");
        TestWorld.StartClient();
        Assert.Equal(NetworkConnectionError.NoError, Steam.Network.StartServers(string.Empty));
        EngineLoop.RunFrame();
        return LocalPlayerUI.primaryUI.entityPlayer;
    }

    public static void Stop()
    {
        TestWorld.SetPlatformSignedIn(false);
        TestWorld.Stop();
    }

    public static XUi Xui
    {
        get { return LocalPlayerUI.primaryUI.xui; }
    }

    /// <summary>A window group made in code (the XML makes plain controllers only), its controller of type T.</summary>
    public static T Group<T>(string _id) where T : XUiController, new()
    {
        XUiWindowGroup group = new XUiWindowGroup(_id);
        group.Controller = new T { xui = Xui, WindowGroup = group };
        XUiV_Window window = Add<XUiController, XUiV_Window>(group.Controller, "window");
        window.ParseAttribute("anchor", "CenterCenter", group.Controller);
        return (T)group.Controller;
    }

    /// <summary>A controller of type T with a view of type V under the parent, linked as the XML parser links them.</summary>
    public static V Add<T, V>(XUiController _parent, string _id) where T : XUiController, new() where V : XUiView
    {
        V view = (V)System.Activator.CreateInstance(typeof(V), _id);
        T controller = new T { xui = _parent.xui, Parent = _parent, WindowGroup = _parent.WindowGroup };
        _parent.AddChild(controller);
        view.Controller = controller;
        view.SetDefaults(_parent);
        return view;
    }

    public static T Add<T>(XUiController _parent, string _id) where T : XUiController, new()
    {
        return (T)Add<T, XUiV_Rect>(_parent, _id).Controller;
    }

    /// <summary>Adds the group to the player's UI and opens it through the window manager.</summary>
    public static void Open(XUiController _group)
    {
        Xui.AddWindowGroup(_group.WindowGroup);
        LocalPlayerUI.primaryUI.windowManager.Open(_group.WindowGroup.Id, true);
    }

    /// <summary>
    /// A window group over the player's backpack: a grid of four slots, and an action list of six
    /// rows; the backpack's slots are to be filled before.
    /// </summary>
    public static XUiC_ItemActionList OpenBackpack(out XUiC_ItemStack[] _slots)
    {
        XUiController group = Group<XUiController>("testBackpack");
        XUiC_ItemStackGrid grid = Add<XUiC_ItemStackGrid>(group, "grid");
        _slots = new XUiC_ItemStack[4];
        for (int i = 0; i < _slots.Length; i++)
        {
            _slots[i] = Add<XUiC_ItemStack>(grid, "slot" + i);
        }
        XUiC_ItemActionList list = Add<XUiC_ItemActionList>(group, "actions");
        for (int i = 0; i < 6; i++)
        {
            Add<XUiC_ItemActionEntry, XUiV_Button>(list, "action" + i);
        }
        Open(group);
        return list;
    }

    /// <summary>Presses the row that shows the list's entry of type T, and returns the entry.</summary>
    public static T Press<T>(XUiC_ItemActionList _list) where T : BaseItemActionEntry
    {
        T entry = (T)_list.ItemActionEntries.Find(_e => _e is T);
        Press(entry.ParentItem.ViewComponent);
        return entry;
    }

    /// <summary>Clicks the view as the player would.</summary>
    public static void Press(XUiView _view)
    {
        UICamera.Notify(_view.UiTransform.gameObject, "OnClick", null);
    }

    public static ItemStack Stack(string _itemName, int _count)
    {
        return new ItemStack(ItemClass.GetItem(_itemName), _count);
    }
}
