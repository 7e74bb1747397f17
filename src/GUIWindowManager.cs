using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the windows by name, the last opened on top: the windows added to it, and the
/// menu's NGUI windows that the NGUIWindowManager beside it holds.
/// </summary>
public class GUIWindowManager : MonoBehaviour
{
    private readonly Dictionary<string, GUIWindow> windows = new Dictionary<string, GUIWindow>();

    private readonly List<string> openWindows = new List<string>();

    private NGUIWindowManager nguiWindowManager;

    protected void Awake()
    {
        this.nguiWindowManager = this.GetComponent<NGUIWindowManager>();
    }

    public void Add(GUIWindow _window)
    {
        _window.windowManager = this;
        this.windows[_window.Id] = _window;
    }

    /// <summary>The window registered under the id, or null.</summary>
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

    /// <summary>Opens the named window on top; _bCloseAllOpenWindows closes the others first.</summary>
    public void Open(string _windowName, bool _bModal, bool _bIsNotEscClosable = false, bool _bCloseAllOpenWindows = true)
    {
        if (_bCloseAllOpenWindows)
        {
            foreach (string open in this.openWindows.ToArray())
            {
                if (open != _windowName)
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
            window.OnOpen();
        }
        else if (this.nguiWindowManager != null && Enum.TryParse(_windowName, out nguiWindow))
        {
            this.nguiWindowManager.Open(nguiWindow);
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
}
