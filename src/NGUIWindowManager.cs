using UnityEngine;

/// <summary>
/// Shows and hides the menu's windows: each is a child object named after its EnumNGUIWindow value,
/// shown while active.
/// </summary>
public class NGUIWindowManager : MonoBehaviour
{
    public Transform GetWindow(EnumNGUIWindow _window)
    {
        return this.transform.Find(_window.ToString());
    }

    public Transform Open(EnumNGUIWindow _window)
    {
        Transform window = this.GetWindow(_window);
        window.gameObject.SetActive(true);
        return window;
    }

    public void Close(EnumNGUIWindow _window)
    {
        this.GetWindow(_window).gameObject.SetActive(false);
    }

    public bool IsShowing(EnumNGUIWindow _window)
    {
        return this.GetWindow(_window).gameObject.activeSelf;
    }
}
