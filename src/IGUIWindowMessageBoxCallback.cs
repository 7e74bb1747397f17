/// <summary>Told when the user acknowledges a message box.</summary>
public interface IGUIWindowMessageBoxCallback
{
    void GUIWindowMessageBox_OnOkPressed();
}
