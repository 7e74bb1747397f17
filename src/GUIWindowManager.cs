using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Opens and closes windows by id: the windows added to it (the legacy windows and the XUi's window
/// groups), else the NGUI menu window of that name. Open windows are updated each frame and laid out
/// in each GUI pass.
/// </summary>
public class GUIWindowManager : MonoBehaviour
{
    private readonly Dictionary<string, GUIWindow> windows = new Dictionary<string, GUIWindow>();

    private readonly List<string> openWindows = new List<string>();

    /// <summary>The windows whose opening runs now: a window they open beside them leaves them open.</summary>
    private readonly List<string> opening = new List<string>();

    private NGUIWindowManager nguiWindowManager;

    protected void Awake()
    {
        this.nguiWindowManager = this.GetComponent<NGUIWindowManager>();
    }

    /// <summary>Adds the window under its id, with this manager, the NGUI windows and the player UI that uses this manager.</summary>
    public void Add(GUIWindow _window)
    {
        _window.windowManager = this;
        _window.nguiWindowManager = this.nguiWindowManager;
        _window.playerUI = UnityEngine.Object.FindObjectsOfType<LocalPlayerUI>().FirstOrDefault(_ui => _ui.windowManager == this);
        this.windows[_window.Id] = _window;
    }

    public GUIWindow GetWindow(string _windowName)
    {
        GUIWindow window;
        this.windows.TryGetValue(_windowName, out window);
        return window;
    }

    public bool Contains(string _windowName)
    {
        return this.windows.ContainsKey(_windowName);
    }

    public bool IsWindowOpen(string _windowName)
    {
        return this.openWindows.Contains(_windowName);
    }

    public void Open(GUIWindow _window, bool _bModal, bool _bIsNotEscClosable = false, bool _bCloseAllOpenWindows = true)
    {
        if (_window != null)
        {
            this.Open(_window.Id, _bModal, _bIsNotEscClosable, _bCloseAllOpenWindows);
        }
    }

    /// <summary>Opens the window; a modal one first closes the other open windows when asked (not those whose opening opens it), a window that is not modal opens beside them.</summary>
    public void Open(string _windowName, bool _bModal, bool _bIsNotEscClosable = false, bool _bCloseAllOpenWindows = true)
    {
        if (_bModal && _bCloseAllOpenWindows)
        {
            foreach (string open in this.openWindows.ToArray())
            {
                if (open != _windowName && !this.opening.Contains(open))
                {
                    this.Close(open);
                }
            }
        }
        if (this.openWindows.Contains(_windowName))
        {
            return;
        }
        this.openWindows.Add(_windowName);
        GUIWindow window;
        EnumNGUIWindow nguiWindow;
        if (this.windows.TryGetValue(_windowName, out window))
        {
            this.opening.Add(_windowName);
            try
            {
                window.OnOpen();
            }
            finally
            {
                this.opening.Remove(_windowName);
            }
        }
        else if (this.nguiWindowManager != null && Enum.TryParse(_windowName, out nguiWindow))
        {
            this.nguiWindowManager.Open(nguiWindow);
        }
    }

    /// <summary>Closes every open window but the one given; true when one was open.</summary>
    public bool CloseAllOpenWindows(GUIWindow _exceptWindow = null, bool _fromEsc = false)
    {
        bool closed = false;
        foreach (string open in this.openWindows.ToArray())
        {
            if (_exceptWindow == null || open != _exceptWindow.Id)
            {
                this.Close(open);
                closed = true;
            }
        }
        return closed;
    }

    public void Close(GUIWindow _window)
    {
        if (_window != null)
        {
            this.Close(_window.Id);
        }
    }

    public void Close(string _windowName)
    {
        if (!this.openWindows.Remove(_windowName))
        {
            return;
        }
        GUIWindow window;
        EnumNGUIWindow nguiWindow;
        if (this.windows.TryGetValue(_windowName, out window))
        {
            window.OnClose();
        }
        else if (this.nguiWindowManager != null && Enum.TryParse(_windowName, out nguiWindow))
        {
            this.nguiWindowManager.Close(nguiWindow);
        }
    }

    /// <summary>A text field has the keyboard: keys type into it rather than act.</summary>
    public bool IsInputActive()
    {
        LocalPlayerUI ui = UnityEngine.Object.FindObjectsOfType<LocalPlayerUI>().FirstOrDefault(_ui => _ui.windowManager == this);
        return ui != null && ui.uiCamera != null && ui.uiCamera.inputHasFocus;
    }

    /// <summary>Opens the player's bag beside the windows already open.</summary>
    public void OpenBag(bool _bShowCraftingQueue)
    {
        this.Open(EnumNGUIWindow.Bag.ToString(), false);
    }

    public void CloseBag()
    {
        this.Close(EnumNGUIWindow.Bag.ToString());
    }

    protected void Update()
    {
        foreach (string open in this.openWindows.ToArray())
        {
            GUIWindow window;
            if (this.openWindows.Contains(open) && this.windows.TryGetValue(open, out window))
            {
                window.Update();
            }
        }
    }

    protected void OnGUI()
    {
        foreach (string open in this.openWindows.ToArray())
        {
            GUIWindow window;
            if (this.openWindows.Contains(open) && this.windows.TryGetValue(open, out window))
            {
                window.OnGUI(true);
            }
        }
    }
}
