using System;
using InControl;

/// <summary>
/// An entry of an NGUI action list: its text, icon, tooltip and hotkey, whether it is a toggle and
/// checked (by selection or by a delegate), enabled and shown, and what a click does. Its button shows it and is told to update.
/// </summary>
public class NGuiAction
{
    public static readonly NGuiAction Separator = new NGuiAction(string.Empty, null, false);

    protected string text;

    protected string icon;

    protected bool isToggle;

    protected bool isChecked;

    public string Tooltip;

    public PlayerAction Hotkey;

    public bool Enabled = true;

    public bool Active = true;

    public string[] ColumnTexts = new string[0];

    private Action clickAction;

    private Func<bool> isCheckedDelegate;

    public Action DoubleClicked;

    private NGuiActionUIInterface uiInterface;

    public NGuiAction(string _text, string _icon, bool _isToggle)
    {
        this.text = _text;
        this.icon = _icon;
        this.isToggle = _isToggle;
    }

    public NGuiAction SetClickActionDelegate(Action _clickAction)
    {
        this.clickAction = _clickAction;
        return this;
    }

    public NGuiAction SetIsCheckedDelegate(Func<bool> _isChecked)
    {
        this.isCheckedDelegate = _isChecked;
        return this;
    }

    public void SetUIInterface(NGuiActionUIInterface _ui)
    {
        this.uiInterface = _ui;
    }

    public void UpdateUI()
    {
        if (this.uiInterface != null)
        {
            this.uiInterface.UpdateUI();
        }
    }

    /// <summary>A toggle is checked while selected.</summary>
    public virtual void OnSelect(bool _bSelected)
    {
        if (this.isToggle)
        {
            this.isChecked = _bSelected;
            this.UpdateUI();
        }
    }

    public virtual void OnClick()
    {
        if (this.clickAction != null)
        {
            this.clickAction();
        }
    }

    public virtual void OnDoubleClick()
    {
        if (this.DoubleClicked != null)
        {
            this.DoubleClicked();
        }
    }

    public bool IsChecked()
    {
        return this.isCheckedDelegate != null ? this.isCheckedDelegate() : this.isChecked;
    }

    public bool IsToggle()
    {
        return this.isToggle;
    }

    public bool IsEnabled()
    {
        return this.Enabled;
    }

    public bool IsActive()
    {
        return this.Active;
    }

    public string GetTooltip()
    {
        return this.Tooltip;
    }

    public string GetIcon()
    {
        return this.icon;
    }

    public string GetText()
    {
        return this.text;
    }

    public PlayerAction GetHotkey()
    {
        return this.Hotkey;
    }

    /// <summary>The hotkey's first binding, as the player presses it.</summary>
    public string GetHotKeyAsString()
    {
        return this.Hotkey == null || this.Hotkey.Bindings.Count == 0 ? string.Empty : this.Hotkey.Bindings[0].Name;
    }

    public int GetColumnCount()
    {
        return this.ColumnTexts.Length;
    }

    public string GetColumnIcon(int _column)
    {
        return null;
    }

    /// <summary>The text of the column (from 1).</summary>
    public string GetColumnText(int _column)
    {
        return this.ColumnTexts[_column - 1];
    }
}
