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
}
