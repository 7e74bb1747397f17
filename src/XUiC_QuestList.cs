/*
 * Shows a page of quests across a fixed set of entry rows and tracks which row is selected.
 * SetQuestList stores the list and flags a page change. Update then gives each row the quest at
 * its slot index plus Length times Page, and attaches press handlers only to filled rows. On the
 * first fill after a new list or an open, it selects the first row and passes it to the window
 * group. The owning window changes Page, and journal and tracker events mark rows dirty so they
 * rebind.
 */
using System;
using System.Collections.Generic;

public class XUiC_QuestList : XUiController
{
	private List<XUiC_QuestEntry> questEntries = new List<XUiC_QuestEntry>();

	/// <summary>
	/// When true, the next page fill selects the first row. SetQuestList and OnOpen set it, and
	/// Update clears it once it has been used.
	/// </summary>
	public bool setFirstEntry = true;

	private List<Quest> list = new List<Quest>();

	private EntityPlayerLocal player;

	private int page;

	private bool bPageChanged;

	private XUiC_QuestEntry selectedEntry;

	public XUiC_QuestListWindow QuestListWindow;

	private int length;

	public int Length
	{
		get
		{
			return length;
		}
		private set
		{
			length = value;
		}
	}

	public int Page
	{
		get
		{
			return page;
		}
		set
		{
			page = value;
			bPageChanged = true;
		}
	}

	public XUiC_QuestEntry SelectedEntry
	{
		get
		{
			return selectedEntry;
		}
		set
		{
			// The old row's flag is cleared before the new row's is set, so this property keeps at
			// most one row Selected.
			if (selectedEntry != null)
			{
				selectedEntry.Selected = false;
			}
			selectedEntry = value;
			if (selectedEntry != null)
			{
				selectedEntry.Selected = true;
			}
		}
	}

	private void SelectFirstEntry()
	{
		// Init must have found at least one entry row. An empty first row leaves nothing selected,
		// and the window group is told in either case.
		if (questEntries[0].Quest != null)
		{
			SelectedEntry = questEntries[0];
		}
		else
		{
			SelectedEntry = null;
		}
		XUiC_QuestWindowGroup xUiC_QuestWindowGroup = (XUiC_QuestWindowGroup)WindowGroup.Controller;
		xUiC_QuestWindowGroup.SetQuest(selectedEntry);
	}

	public override void Init()
	{
		base.Init();
		XUiC_QuestWindowGroup questUIHandler = (XUiC_QuestWindowGroup)WindowGroup.Controller;
		for (int i = 0; i < children.Count; i++)
		{
			XUiController val = children[i];
			if (val is XUiC_QuestEntry)
			{
				XUiC_QuestEntry obj = (XUiC_QuestEntry)children[i];
				obj.QuestUIHandler = questUIHandler;
				obj.OnScroll += OnEntryScroll;
				questEntries.Add(obj);
			}
		}
		// Length is the number of rows, which is the number of entries per page; the window reads
		// it in its own Init.
		Length = questEntries.Count;
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (bPageChanged)
		{
			for (int i = 0; i < questEntries.Count; i++)
			{
				// For example, with 8 rows on page 2, slot 3 shows list index 3 + 16 = 19.
				int num = i + Length * Page;
				XUiC_QuestEntry xUiC_QuestEntry = questEntries[i];
				if (xUiC_QuestEntry == null)
				{
					continue;
				}
				// The handler is removed before the conditional add, so each row keeps at most one
				// OnEntryPress subscription across refills. Empty rows get no handler and no click
				// sound.
				xUiC_QuestEntry.OnPress -= OnEntryPress;
				xUiC_QuestEntry.Selected = false;
				if (num < list.Count)
				{
					xUiC_QuestEntry.Quest = list[num];
					xUiC_QuestEntry.OnPress += OnEntryPress;
					xUiC_QuestEntry.ViewComponent.SoundPlayOnClick = true;
				}
				else
				{
					xUiC_QuestEntry.Quest = null;
					xUiC_QuestEntry.ViewComponent.SoundPlayOnClick = false;
				}
			}
			if (setFirstEntry)
			{
				SelectFirstEntry();
				setFirstEntry = false;
			}
			// Paging callouts are enabled only when the list holds more quests than one page.
			base.xui.calloutWindow.SetCalloutsEnabled(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging, Length < list.Count);
			bPageChanged = false;
		}
	}

	private void OnEntryPress(XUiController _sender, EventArgs _e)
	{
		XUiC_QuestEntry xUiC_QuestEntry = _sender as XUiC_QuestEntry;
		if (xUiC_QuestEntry != null)
		{
			SelectedEntry = xUiC_QuestEntry;
			SelectedEntry.QuestUIHandler.SetQuest(SelectedEntry);
		}
	}

	private void OnEntryScroll(XUiController _sender, OnScrollEventArgs _args)
	{
		// A positive scroll delta pages down through the window, and any other delta pages up.
		if (_args.Delta > 0f)
		{
			QuestListWindow.HandlePageDown();
		}
		else
		{
			QuestListWindow.HandlePageUp();
		}
	}

	public void SetQuestList(List<Quest> newQuestList)
	{
		list = newQuestList;
		setFirstEntry = true;
		bPageChanged = true;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		setFirstEntry = true;
		player = base.xui.playerUI.entityPlayer;
		// OnClose removes these subscriptions and uses the player stored here.
		player.QuestJournal.QuestChanged += QuestJournal_QuestChanged;
		base.xui.QuestTracker.OnTrackedQuestChanged += QuestTracker_OnTrackedQuestChanged;
		base.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
		base.xui.calloutWindow.AddCallout(GUI_2.UIUtils.ButtonIcon.RightStickLeftRight, "[sc_shift_tabs] [DEF1ED]xuiPaging", XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
	}

	private void QuestTracker_OnTrackedQuestChanged()
	{
		for (int i = 0; i < questEntries.Count; i++)
		{
			questEntries[i].IsDirty = true;
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		player.QuestJournal.QuestChanged -= QuestJournal_QuestChanged;
		base.xui.QuestTracker.OnTrackedQuestChanged -= QuestTracker_OnTrackedQuestChanged;
		base.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
	}

	private void QuestJournal_QuestChanged(Quest q)
	{
		// Only the selected row is marked dirty when its quest changes.
		if (SelectedEntry != null && SelectedEntry.Quest == q)
		{
			SelectedEntry.IsDirty = true;
		}
	}
}
