using UnityEngine;

/// <summary>The message box: a title and a text for the player to read.</summary>
public class XUiC_MessageBoxWindowGroup : XUiController
{
    public static string ID = "messageBox";

    public string Title;

    public string Text;

    public void ShowMessage(string _title, string _text)
    {
        this.Title = _title;
        this.Text = _text;
        Log.Out(_title + ": " + _text);
    }

    /// <summary>Shows why the game could not be started on the network.</summary>
    public void ShowNetworkError(NetworkConnectionError _error)
    {
        this.ShowMessage(Localization.Get("xuiNetworkError"), _error.ToString());
    }
}
