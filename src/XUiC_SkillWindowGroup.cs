/*
 * Coordinates the skill screen. When shown, it opens the shared paging window and controller
 * callouts; it routes category changes to the skill list and pushes the shared selection to the
 * info window. Pressing any row only sets IsDirty, and the next Update copies xui.selectedSkill
 * into XUiC_SkillInfoWindow.CurrentSkill. OnOpen ends by resetting the category to empty, and
 * OnClose closes the paging window and disables the menu callouts.
 */
using System;

public class XUiC_SkillWindowGroup : XUiController
{
	public override void Init()
	{
		base.Init();
		this.skillList = base.GetChildByType<XUiC_SkillList>();
		this.skillWindow = base.GetChildByType<XUiC_SkillInfoWindow>();
		XUiController[] childrenByType = base.GetChildrenByType<XUiC_SkillEntry>(null);
		this.skillEntries = new XUiC_SkillEntry[childrenByType.Length];
		for (int i = 0; i < childrenByType.Length; i++)
		{
			this.skillEntries[i] = (XUiC_SkillEntry)childrenByType[i];
			// Both this group and XUiC_SkillList subscribe to each row's press. Deferring the
			// info-window update to Update means it sees the selection stored by the list's
			// handler, whichever handler runs first.
			this.skillEntries[i].OnPress += this.childCtrl_OnPress;
		}
		XUiController childByType = base.GetChildByType<XUiC_CategoryList>();
		if (childByType != null)
		{
			this.categoryList = (XUiC_CategoryList)childByType;
			// Categories are set up under the Skill key. Without a category list child, none of
			// this is wired.
			this.categoryList.SetupCategoriesByWorkstation("Skill");
			this.categoryList.CategoryChanged += this.categoryList_CategoryChanged;
		}
	}

	private void categoryList_CategoryChanged(string _categoryName, string _categoryBox, string _categoryDetail)
	{
		// Category must be set before RefreshSkillList so that the rebuild filters by the new
		// group.
		this.skillList.Category = _categoryName;
		this.skillList.RefreshSkillList();
	}

	private void childCtrl_OnPress(XUiController _sender, EventArgs _e)
	{
		this.IsDirty = true;
	}

	public override void OnClose()
	{
		base.OnClose();
		// Closes the paging window only if it is open, matching OnOpen, which opens it only when
		// it is absent.
		if (this.xui.playerUI.windowManager.IsWindowOpen("windowpaging"))
		{
			this.xui.playerUI.windowManager.Close("windowpaging");
		}
		this.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (this.IsDirty)
		{
			if (this.skillWindow != null)
			{
				this.skillWindow.CurrentSkill = this.xui.selectedSkill;
			}
			this.IsDirty = false;
		}
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (!this.xui.playerUI.windowManager.IsWindowOpen("windowpaging"))
		{
			this.xui.playerUI.windowManager.Open("windowpaging", false, false, true);
		}
		this.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
		this.xui.calloutWindow.AddCallout(GUI_2.UIUtils.ButtonIcon.FaceButtonSouth, "igcoSkillUpgrade", XUiC_GamepadCalloutWindow.CalloutType.Menu);
		this.xui.calloutWindow.AddCallout(GUI_2.UIUtils.ButtonIcon.FaceButtonEast, "igcoSkillAssign", XUiC_GamepadCalloutWindow.CalloutType.Menu);
		this.xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu, 0f);
		// Marks the Skill tab as selected in the paging window's selector.
		XUiC_WindowSelector childByType = this.xui.FindWindowGroupByName("windowpaging").GetChildByType<XUiC_WindowSelector>();
		if (childByType != null)
		{
			childByType.SetSelected("Skill");
		}
		// Marked dirty so the next Update pushes the current shared selection into the info
		// window.
		this.IsDirty = true;
		this.categoryList.SetCategory(string.Empty);
	}

	private XUiC_SkillEntry[] skillEntries;

	private XUiC_SkillInfoWindow skillWindow;

	private XUiC_SkillList skillList;

	private XUiC_CategoryList categoryList;
}
