using System;
using InControl;

/// <summary>
/// An entry of an action menu (the level tools, a block tool's actions): its text and hotkey,
/// whether it is a toggle, what a click does and whether it is checked.
/// </summary>
public class NGuiAction
{
    public static readonly NGuiAction Separator = new NGuiAction(string.Empty, null, false);

    protected string text;

    protected string icon;

    protected bool isToggle;

    public PlayerAction Hotkey;

    public bool Enabled = true;

    private Action clickAction;

    private Func<bool> isCheckedDelegate;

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

    public virtual void OnClick()
    {
        if (this.clickAction != null)
        {
            this.clickAction();
        }
    }

    public bool IsChecked()
    {
        return this.isCheckedDelegate != null && this.isCheckedDelegate();
    }

    public bool IsToggle()
    {
        return this.isToggle;
    }

    public bool IsEnabled()
    {
        return this.Enabled;
    }

    public string GetText()
    {
        return this.text;
    }

    public PlayerAction GetHotkey()
    {
        return this.Hotkey;
    }

    /// <summary>The hotkey as the player presses it; its bindings are not kept here, so its name stands for it.</summary>
    public string GetHotKeyAsString()
    {
        return this.Hotkey == null ? string.Empty : this.Hotkey.Name;
    }
}
