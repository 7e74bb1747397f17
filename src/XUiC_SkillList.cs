/*
 * Pages a filtered, sorted view of the player's skills into a fixed set of XUiC_SkillEntry rows
 * and keeps the selection in step with xui.selectedSkill. OnOpen loads all skills from the player,
 * and every rebuild runs updateSkillList. That method filters by search text and Category, sorts,
 * sets the pager's last page and fills the rows from the current page's start index. Pressing a
 * row selects it and rebuilds the page, while scrolling moves the pager, whose page-change event
 * rebuilds again. XUiC_SkillListWindow sets CategoryList and SkillListWindow from outside, and
 * both must be in place before a filter change or rebuild uses them.
 */
using UniLinq;
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiC_SkillList : XUiController
{
	public XUiC_SkillEntry SelectedEntry
	{
		get
		{
			return this.selectedEntry;
		}
		set
		{
			// Unmarks the previous row and marks the new one. xui.selectedSkill changes only when
			// the new row holds a skill, so pressing an empty row keeps the previous skill as the
			// shared selection.
			if (this.selectedEntry != null)
			{
				this.selectedEntry.IsSelected = false;
			}
			this.selectedEntry = value;
			this.selectedEntry.IsSelected = true;
			if (this.selectedEntry.Skill != null)
			{
				this.xui.selectedSkill = this.selectedEntry.Skill;
			}
		}
	}

	public XUiC_CategoryList CategoryList
	{
		get
		{
			return this.categoryList;
		}
		set
		{
			this.categoryList = value;
		}
	}

	public XUiC_SkillListWindow SkillListWindow
	{
		get
		{
			return this.skillListWindow;
		}
		set
		{
			this.skillListWindow = value;
		}
	}

	public string Category
	{
		get
		{
			return this.category;
		}
		set
		{
			this.category = value;
		}
	}

	public override void Init()
	{
		base.Init();
		this.Category = string.Empty;
		// The rows are found once here. Their count is the page size used for every start index
		// and page limit below.
		this.skillEntries = base.GetChildrenByType<XUiC_SkillEntry>(null);
		this.skillPager = this.parent.GetChildByType<XUiC_Paging>();
		this.skillPager.LastPageNumber = 0;
		this.skillPager.OnPageChanged += this.PageCtrl_OnPageChanged;
		// The search box is optional; without one the filter stays empty and matches every name.
		this.searchInput = this.parent.GetChildByType<XUiC_TextInput>();
		if (this.searchInput != null)
		{
			this.searchInput.OnChangeHandler += this.searchInput_OnFilterChangedHandler;
			this.searchInput.Text = string.Empty;
		}
		for (int i = 0; i < this.skillEntries.Length; i++)
		{
			((XUiC_SkillEntry)this.skillEntries[i]).OnPress += this.childCtrl_OnPress;
			((XUiC_SkillEntry)this.skillEntries[i]).OnScroll += this.childCtrl_OnScroll;
		}
	}

	internal int GetFilteredSkillCount()
	{
		return this.filteredSkillList.Count;
	}

	private void childCtrl_OnPress(XUiController _sender, EventArgs _e)
	{
		this.SelectedEntry = (XUiC_SkillEntry)_sender;
		// Rebuilding the current page re-evaluates IsSelected for every row against the selection
		// just made.
		this.updateSkillList(this.skillEntries.Length * this.skillPager.CurrentPageNumber);
	}

	private void searchInput_OnFilterChangedHandler(XUiController _sender, string _newValue)
	{
		// The filter is lowercased to match DoesFilterMatchSkill, which lowercases names. No
		// rebuild happens here; the filter takes effect at the next updateSkillList, such as the
		// RefreshSkillList that XUiC_SkillWindowGroup runs on a category change.
		this.filter = this.searchInput.Text.ToLower();
		this.CategoryList.SetCategory(string.Empty);
	}

	private void PageCtrl_OnPageChanged()
	{
		this.updateSkillList(this.skillEntries.Length * this.skillPager.CurrentPageNumber);
	}

	private void childCtrl_OnScroll(XUiController _sender, OnScrollEventArgs _e)
	{
		// A positive delta moves toward page 0, and a zero or negative one toward later pages.
		if (_e.Delta > 0f)
		{
			this.PageDownOnOnScroll(this, new EventArgs());
			return;
		}
		this.PageUpOnOnScroll(this, new EventArgs());
	}

	private void PageDownOnOnScroll(XUiController _sender, EventArgs _e)
	{
		if (this.skillPager.CurrentPageNumber > 0)
		{
			this.skillPager.PageDown();
		}
	}

	private void PageUpOnOnScroll(XUiController _sender, EventArgs _e)
	{
		// Advances only if the next page would start inside the filtered list. With 8 rows and 17
		// skills, page 1 can advance because 16 < 17, but page 2 cannot because 24 is not below
		// 17.
		if ((this.skillPager.CurrentPageNumber + 1) * this.skillEntries.Length < this.filteredSkillList.Count)
		{
			this.skillPager.PageUp();
		}
	}

	public void RefreshSkillList()
	{
		// The pager is reset before its page number is read, so the start index comes from the
		// reset page and not from the page shown before the change.
		this.skillPager.Reset();
		this.updateSkillList(this.skillEntries.Length * this.skillPager.CurrentPageNumber);
	}

	private void updateSkillList(int _startIndex)
	{
		// Perks are ordered by the name of their first required skill, and perks without
		// requirements by the text True. Other skills are ordered by Name, all within one
		// ordering. The filtered list is rebuilt on every call.
		this.filteredSkillList = (from v in this.skillList
		where this.DoesFilterMatchSkill(v)
		orderby v.IsPerk ? ((v.SkillRequirements.Count > 0) ? v.SkillRequirements[0].SkillRequired : v.IsPerk.ToString()) : v.Name
		select v).ToList<Skill>();
		// 17 skills over 8 entries give pages 0 to 2; 16 give pages 0 and 1.
		this.skillPager.LastPageNumber = Math.Max(0, (this.filteredSkillList.Count - 1) / this.skillEntries.Length);
		for (int i = 0; i < this.skillEntries.Length; i++)
		{
			XUiC_SkillEntry xuiC_SkillEntry = (XUiC_SkillEntry)this.skillEntries[i];
			// A row gets a skill only when its index falls inside the filtered list and the
			// skill's Id is in Skills.AllSkills. A row inside the list whose Id is absent matches
			// neither branch and keeps what it showed before.
			if (i < this.skillEntries.Length && _startIndex + i < this.filteredSkillList.Count && Skills.AllSkills.ContainsKey(this.filteredSkillList[_startIndex + i].Id))
			{
				xuiC_SkillEntry.Skill = this.filteredSkillList[_startIndex + i];
				// When no row is selected yet, the first row of the page becomes selected.
				if (this.SelectedEntry == null && i == 0)
				{
					this.SelectedEntry = xuiC_SkillEntry;
				}
				// When nothing is shared as selected, the info window gets the selected row's
				// skill. xui.selectedSkill ends as that same skill, even if it differs from this
				// page's first skill.
				if (this.xui.selectedSkill == null && i == 0)
				{
					this.xui.selectedSkill = this.filteredSkillList[_startIndex + i];
					base.WindowGroup.Controller.GetChildByType<XUiC_SkillInfoWindow>().CurrentSkill = this.SelectedEntry.Skill;
					this.xui.selectedSkill = this.SelectedEntry.Skill;
				}
				if (this.xui.selectedSkill != null)
				{
					// Rows are matched to the shared selection by Id, so when the selected skill
					// is on another page, every visible row is unselected.
					xuiC_SkillEntry.IsSelected = (xuiC_SkillEntry.Skill.Id == this.xui.selectedSkill.Id);
					xuiC_SkillEntry.RefreshBindings(false);
				}
				else
				{
					xuiC_SkillEntry.IsSelected = false;
					xuiC_SkillEntry.RefreshBindings(false);
				}
				xuiC_SkillEntry.ViewComponent.SoundPlayOnClick = true;
			}
			else if (_startIndex + i >= this.filteredSkillList.Count && i < this.skillEntries.Length)
			{
				xuiC_SkillEntry.Skill = null;
				xuiC_SkillEntry.IsSelected = false;
				xuiC_SkillEntry.ViewComponent.SoundPlayOnClick = false;
				xuiC_SkillEntry.RefreshBindings(false);
			}
		}
		// The paging callouts are enabled only when more than one page exists.
		this.xui.calloutWindow.SetCalloutsEnabled(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging, this.skillPager.LastPageNumber > 0);
		base.RefreshBindings(false);
		// The window's count binding reads GetFilteredSkillCount, so the window is refreshed after
		// the list is rebuilt.
		this.SkillListWindow.RefreshBindings(false);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		this.skillList = this.xui.playerUI.entityPlayer.Skills.GetAllSkills();
		// This page count uses the unfiltered list; updateSkillList replaces it with one based on
		// the filtered count.
		this.skillPager.LastPageNumber = Math.Max(0, (this.skillList.Count - 1) / this.skillEntries.Length);
		this.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
		this.xui.calloutWindow.AddCallout(GUI_2.UIUtils.ButtonIcon.RightStickLeftRight, "igcoPaging", XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
		this.updateSkillList(this.skillEntries.Length * this.skillPager.CurrentPageNumber);
	}

	public override void OnClose()
	{
		this.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
		base.OnClose();
	}

	private bool DoesFilterMatchSkill(Skill _skill)
	{
		// Skills without a Name never match, and an empty filter matches any localized name. An
		// empty Category skips the group check; otherwise the trimmed, lowercased Category must
		// equal the lowercased Group.
		return _skill.Name != null && _skill.LocalizedName.ToLower().Contains(this.filter) && (!(this.Category != string.Empty) || this.Category.Trim().ToLower() == _skill.Group.ToLower());
	}

	/// <summary>
	/// Null until the first updateSkillList runs, so GetFilteredSkillCount and scrolling need a
	/// rebuild to have happened.
	/// </summary>
	private List<Skill> filteredSkillList;

	private List<Skill> skillList = new List<Skill>();

	private XUiController[] skillEntries;

	private XUiC_Paging skillPager;

	private XUiC_TextInput searchInput;

	private XUiC_SkillEntry selectedEntry;

	private string filter = string.Empty;

	private XUiC_CategoryList categoryList;

	private XUiC_SkillListWindow skillListWindow;

	private string category;
}
