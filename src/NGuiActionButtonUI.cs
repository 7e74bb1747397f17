/*
 * Binds one NGuiAction to a list button's NGUI widgets. initialize looks up the button, toggle,
 * checkbox, link arrow, frame sprite and label, builds one column entry per action column, and
 * turns the toggle visuals on or off depending on whether the action toggles. UpdateUI then copies
 * the action's checked state, icon, text with hotkey, column icons and texts, enabled flag and
 * active state onto those widgets.
 */
using System.Collections.Generic;
using UnityEngine;

public class NGuiActionButtonUI : NGuiActionUIInterface
{
    private UIButton uiButton;
    private UIToggle uiToggle;
    private UISprite uiIcon;
    private UISprite uiActiveIcon;
    private UILabel uiText;
    private Transform uiCheckBox;
    private Transform uiLink;
    private List<Transform> uiColumns = new List<Transform>();
    private List<UISprite> uiColumnIcons = new List<UISprite>();
    private List<UILabel> uiColumnText = new List<UILabel>();

    protected override void initialize()
    {
        // Each lookup runs only while its field is null, so repeated initialize calls keep the
        // widgets already found.
        if (this.uiButton == null) { this.uiButton = transform.GetComponent<UIButton>(); }
        if (this.uiToggle == null) { this.uiToggle = transform.GetComponent<UIToggle>(); }
        if (this.uiCheckBox == null) { this.uiCheckBox = transform.FindChild("Mask"); }
        if (this.uiLink == null) { this.uiLink = transform.FindChild("Icon_ArrowRight"); }
        Transform tmp;
        if (this.uiIcon == null)
        {
            tmp = transform.FindInChilds("1P_list_frame");
            if (tmp != null)
            {
                this.uiIcon = tmp.GetComponent<UISprite>();
            }
        }
        if (this.uiActiveIcon == null)
        {
            if (this.uiCheckBox != null)
                this.uiActiveIcon = this.uiCheckBox.transform.GetComponent<UISprite>();
        }
        if (this.uiText == null)
        {
            tmp = transform.FindInChilds("label");
            if (tmp != null)
            {
                this.uiText = tmp.GetComponent<UILabel>();
            }
        }
        // Without an action, column and toggle setup are skipped, although the widget lookups
        // above still run.
        if (this.action == null) { return; }
        // Columns are found by 1-based child names. An action with 2 columns needs children
        // Column1 and Column2, or initialize throws.
        this.uiColumns.Clear();
        for (int i = 0; i < this.action.GetColumnCount(); ++i)
        {
            Transform tmp2 = transform.Find("Column" + (i + 1));
            if (tmp2 == null)
            {
                throw new System.Exception("Can't initialize widget at action number " + (i + 1) + " of " + transform.name);
            }
            this.uiColumns.Add(tmp2);
            // Either component may be missing, so the icon and text lists can hold nulls, which
            // UpdateUI checks per column.
            this.uiColumnIcons.Add(tmp2.GetComponent<UISprite>());
            this.uiColumnText.Add(tmp2.GetComponent<UILabel>());
        }
        if (this.uiToggle)
        {
            if (!this.action.IsToggle())
            {
                this.uiToggle.enabled = false;
                this.uiToggle.activeSprite.enabled = false;
                if (this.uiCheckBox)
                {
                    this.uiCheckBox.gameObject.SetActive(false);
                }
                if (this.uiLink)
                {
                    this.uiLink.gameObject.SetActive(false);
                }
                // Clearing the field makes UpdateUI stop writing the checked state for a
                // non-toggle action.
                this.uiToggle = null;
            }
            else
            {
                this.uiToggle.enabled = true;
                this.uiToggle.activeSprite.enabled = true;
                if (this.uiCheckBox)
                {
                    this.uiCheckBox.gameObject.SetActive(true);
                }
                if (this.uiLink)
                {
                    this.uiLink.gameObject.SetActive(true);
                }
            }
        }
    }

    public override void UpdateUI()
    {
        if (this.action == null) { return; }
        if (this.uiToggle)
        {
            this.uiToggle.value = this.action.IsChecked();
        }
        string icon = this.action.GetIcon();
        // A null icon leaves the sprites showing what they had before rather than clearing them.
        if (icon != null)
        {
            if (this.uiIcon != null)
            {
                this.uiIcon.spriteName = icon;
                this.uiIcon.enabled = true;
            }
            if (this.uiButton != null)
            {
                // All four button states get the same sprite, so hovering or pressing does not
                // change the icon.
                this.uiButton.normalSprite = icon;
                this.uiButton.hoverSprite = icon;
                this.uiButton.pressedSprite = icon;
                this.uiButton.disabledSprite = icon;
            }
            if (this.uiActiveIcon != null)
            {
                this.uiActiveIcon.spriteName = icon;
            }
        }
        if (this.uiText != null)
        {
            this.uiText.text = this.action.GetText();
            // With a hotkey, the label reads the text plus the hotkey in brackets, e.g. "Open
            // [E]".
            if (this.action.GetHotkey() != null)
            {
                this.uiText.text = string.Concat(new string[]
				{
					this.uiText.text, 
					" [", 
					 this.action.GetHotKeyAsString(), 
					"]"
				});
            }
        }
        for (int i = 0; i < this.uiColumns.Count; ++i)
        {
            UISprite uiSprite = this.uiColumnIcons[i];
            if (uiSprite != null)
            {
                // Column getters are 1-based, so widget index i reads action column i + 1.
                string columnIcon = this.action.GetColumnIcon(i + 1);
                if (columnIcon != null)
                {
                    uiSprite.spriteName = columnIcon;
                    uiSprite.enabled = true;
                }
                else
                {
                    uiSprite.enabled = false;
                }
            }
            UILabel uILabel = this.uiColumnText[i];
            if (uILabel != null)
            {
                string columnText = this.action.GetColumnText(i + 1);
                if (columnText != null)
                {
                    uILabel.text = columnText;
                    uILabel.enabled = true;
                }
                else
                {
                    uILabel.enabled = false;
                }
            }
        }
        if (this.uiButton != null)
        {
            this.uiButton.isEnabled = this.action.IsEnabled();
        }
        // Visibility follows IsActive on every update, so an inactive action's button is hidden
        // even though its widgets were refreshed.
        transform.gameObject.SetActive(this.action.IsActive());
    }
}
