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
