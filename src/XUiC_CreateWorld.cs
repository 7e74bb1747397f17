/*
 * Drives a world dialog with two mutually exclusive modes: picking an existing world from a list,
 * or typing a name and size for a new flat world. The toggles, the list selection and the text
 * inputs all lead to UpdateOkButtonEnabled, which gates the OK button on the active mode's input.
 * OK stores the choice in GamePrefs, sets the edit-world game mode, closes the dialog and starts
 * servers, showing a message box if a network error occurs.
 */
using System;
using System.IO;
using UnityEngine;

public class XUiC_CreateWorld : XUiController
{
    /// <summary>
    /// Set in Init; every Close call in this class depends on Init having run first.
    /// </summary>
    public static string ID = string.Empty;

    private XUiC_ToggleButton worldToggle;

    private XUiC_WorldList worldList;

    private XUiC_ToggleButton createToggle;

    private XUiC_TextInput createName;

    private XUiC_TextInput createSize;

    private XUiC_SimpleButton cancelButton;

    private XUiC_SimpleButton okButton;

    public override void Init()
    {
        base.Init();
        XUiC_CreateWorld.ID = WindowGroup.ID;
        // Init assumes every named child exists; if one is missing, the member access or event
        // subscription throws.
        this.worldToggle = base.GetChildById("allWorldsToggle").GetChildByType<XUiC_ToggleButton>();
        this.worldToggle.OnValueChanged += new XUiEvent_ToggleButtonValueChanged(this.HandleAllWorldsToggleValueChanged);
        this.worldList = (base.GetChildById("worlds") as XUiC_WorldList);
        this.worldList.SelectionChanged += new XUiEvent_ListSelectionChangedEventHandler(this.HandleWorldSelectionChanged);
        this.worldList.OnEntryDoubleClicked += new XUiEvent_OnPressEventHandler(this.EntryDoubleClicked);
        this.createToggle = base.GetChildById("createToggle").GetChildByType<XUiC_ToggleButton>();
        this.createToggle.OnValueChanged += new XUiEvent_ToggleButtonValueChanged(this.HandleNewWorldToggleValueChanged);
        this.createName = (base.GetChildById("inputName") as XUiC_TextInput);
        this.createSize = (base.GetChildById("inputSize") as XUiC_TextInput);
        this.createName.OnChangeHandler += new XUiEvent_InputOnChangedEventHandler(this.HandleTextChanged);
        this.createSize.OnChangeHandler += new XUiEvent_InputOnChangedEventHandler(this.HandleTextChanged);
        this.createName.SelectOnTab = this.createSize;
        this.createSize.SelectOnTab = this.createName;
        this.cancelButton = (base.GetChildById("clickCancel") as XUiC_SimpleButton);
        this.okButton = (base.GetChildById("clickOk") as XUiC_SimpleButton);
        this.cancelButton.OnPressed += new XUiEvent_OnPressEventHandler(this.CancelButtonDidPress);
        this.okButton.OnPressed += new XUiEvent_OnPressEventHandler(this.OkButtonDidPress);
        // Stays disabled until UpdateOkButtonEnabled accepts a selection or new-world input.
        this.okButton.Enabled = false;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // On every open, the dialog closes itself and opens the "ServerUnsupported" window in its
        // place.
        this.xui.playerUI.windowManager.Close(XUiC_CreateWorld.ID);
        this.xui.playerUI.windowManager.Open("ServerUnsupported", true, false, true);
    }

    private void HandleAllWorldsToggleValueChanged(XUiC_ToggleButton _sender, bool _newValue)
    {
        // Turning this toggle on clears the create toggle, and turning it off forces it back on,
        // so list mode is left only by switching to the other mode.
        if (_newValue)
        {
            this.createToggle.Value = false;
        }
        else
        {
            this.worldToggle.Value = true;
        }
        this.UpdateOkButtonEnabled();
    }

    private void HandleWorldSelectionChanged(XUiC_ListEntry _oldEntry, XUiC_ListEntry _newEntry)
    {
        this.worldToggle.Value = true;
        this.createToggle.Value = false;
        this.UpdateOkButtonEnabled();
    }

    private void EntryDoubleClicked(XUiController sender, OnPressEventArgs e)
    {
        // A double-click acts as OK only when an entry is actually selected.
        if (this.worldList.SelectedEntryIndex >= 0)
        {
            this.OkButtonDidPress(sender, e);
        }
    }

    private void HandleTextChanged(XUiController _sender, string _text)
    {
        // Typing in either input switches to new-world mode.
        this.worldToggle.Value = false;
        this.createToggle.Value = true;
        this.UpdateOkButtonEnabled();
    }

    private void HandleNewWorldToggleValueChanged(XUiC_ToggleButton _sender, bool _newValue)
    {
        if (_newValue)
        {
            this.worldToggle.Value = false;
        }
        else
        {
            this.createToggle.Value = true;
        }
        this.UpdateOkButtonEnabled();
    }

    private void CancelButtonDidPress(XUiController _sender, OnPressEventArgs _e)
    {
        this.xui.playerUI.windowManager.Close(XUiC_CreateWorld.ID);
        this.xui.playerUI.windowManager.Open(EnumNGUIWindow.TitleMenu.ToString(), true, false, true);
    }

    private void OkButtonDidPress(XUiController _sender, OnPressEventArgs _e)
    {
        if (this.createToggle.Value)
        {
            // The name is trimmed but the size is not; int.Parse relies on UpdateOkButtonEnabled
            // having already accepted the size text.
            string text = this.createName.Text.Trim();
            string text2 = this.createSize.Text;
            GamePrefs.Set(EnumGamePrefs.GameWorld, text);
            GamePrefs.Set(EnumGamePrefs.CreateLevelName, text);
            GamePrefs.Set(EnumGamePrefs.CreateLevelDim, text2);
            GameUtils.CreateEmptyFlatLevel(text, int.Parse(text2));
        }
        else
        {
            string text3 = ((this.worldList.SelectedEntry.GetEntry() as XUiC_WorldList.WorldListEntry)).name;
            GamePrefs.Set(EnumGamePrefs.GameWorld, text3.Trim());
            // A name containing "_fw:" in any letter case closes the dialog and returns before the
            // game mode is set or servers start, although GameWorld has already been stored.
            if (text3.IndexOf("_fw:", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                this.xui.playerUI.windowManager.Close(XUiC_CreateWorld.ID);
                this.xui.playerUI.windowManager.Open("ServerUnsupported", true, false, true);
                return;
            }
        }
        // This tail is shared by both modes: it records the mode type's name and closes the dialog
        // before starting servers with the stored server password.
        GamePrefs.Set(EnumGamePrefs.GameMode, typeof(GameModeEditWorld).Name);
        this.xui.playerUI.windowManager.Close(XUiC_CreateWorld.ID);
        NetworkConnectionError networkConnectionError = Steam.Network.StartServers(GamePrefs.GetString(EnumGamePrefs.ServerPassword));
        if (networkConnectionError != NetworkConnectionError.NoError)
        {
            XUiWindowGroup messageBoxGroup = (XUiWindowGroup)this.xui.playerUI.windowManager.GetWindow(XUiC_MessageBoxWindowGroup.ID);
            (messageBoxGroup.Controller as XUiC_MessageBoxWindowGroup).ShowNetworkError(networkConnectionError);
        }
    }

    private void UpdateOkButtonEnabled()
    {
        bool enabled = true;
        if (this.worldToggle.Value)
        {
            // List mode needs a non-negative selected index.
            enabled = (this.worldList.SelectedEntryIndex >= 0);
        }
        else
        {
            int num = 0;
            // Needs a non-empty name with no folder of that name under the Worlds directory, and a
            // size that parses to an integer above 7; for example, a size of "8" passes, while "7"
            // or "abc" fails.
            enabled = (this.createName.Text.Length > 0 && !Directory.Exists(Utils.GetGameDir("Worlds") + "/" + this.createName.Text) && int.TryParse(this.createSize.Text, out num) && num > 7);
        }
        this.okButton.Enabled = enabled;
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
    }
}
