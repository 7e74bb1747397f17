using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps which windows of the immediate-mode GUI are open, by name, the last opened on top.
/// </summary>
public class GUIWindowManager : MonoBehaviour
{
    private readonly List<string> openWindows = new List<string>();
    private readonly Dictionary<string, GUIWindow> windows = new Dictionary<string, GUIWindow>();

    /// <summary>The window registered under the id, or null.</summary>
    public GUIWindow GetWindow(string _id)
    {
        GUIWindow window;
        return this.windows.TryGetValue(_id, out window) ? window : null;
    }

    /// <summary>Opens the named window on top; _bCloseAllOpenWindows closes the others first.</summary>
    public void Open(string _windowName, bool _bModal, bool _bIsNotEscClosable, bool _bCloseAllOpenWindows)
    {
        if (_bCloseAllOpenWindows)
        {
            this.openWindows.Clear();
        }
        this.openWindows.Remove(_windowName);
        this.openWindows.Add(_windowName);
    }
}
