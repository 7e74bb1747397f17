using UnityEngine;

/// <summary>A small window with a title and a text that a widget shows while hovered.</summary>
public class NGuiWdwInfoPopup : MonoBehaviour
{
    public string title;

    public string text;

    public bool IsShowing { get; private set; }

    public void Show(string _title, string _text)
    {
        this.title = _title;
        this.text = _text;
        this.IsShowing = true;
    }

    public void Hide()
    {
        this.IsShowing = false;
    }
}
