/*
 * Drives the quest journal screen. When dirty, Update rebuilds a filtered and sorted copy of the
 * journal's quests and hands it to the child XUiC_QuestList. Paging keeps this window's Page and
 * the list's Page in step. The track, map and remove buttons act on the list's selected entry.
 * Opening the window, journal accept and remove events, and search edits all mark it dirty. In
 * split screen the track button is hidden and the other buttons slide over to fill its place.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class XUiC_QuestListWindow : XUiController
{
	private enum FilterFlags
	{
		Active,
		Completed,
		Failed
	}

	private List<Quest> filteredQuest;

	private EntityPlayerLocal player;

	private XUiV_Label currentPageLabel;

	private FilterFlags filter;

	private XUiC_QuestList questList;

	private int page;

	private int entryPerPage;

	private XUiV_Button trackButton;

	private XUiV_Button mapButton;

	private XUiV_Button removeButton;

	private XUiC_TextInput searchInput;

	private string searchFilter = string.Empty;

	private int trackXDelta;

	/// <summary>
	/// It starts true, so a first call with true does not shift any buttons.
	/// </summary>
	private bool isTrackButtonVisible = true;

	private Action pageDownFunc;

	private Action pageUpFunc;

	public int Page
	{
		get
		{
			return page;
		}
		set
		{
			page = value;
			// The label is one-based, so page 0 shows "1", while listeners receive the zero-based
			// index.
			currentPageLabel.Text = (page + 1).ToString();
			if (this.PageNumberChanged != null)
			{
				this.PageNumberChanged(page);
			}
		}
	}

	public event XUiEvent_PageNumberChangedEventHandler PageNumberChanged;

	public override void Init()
	{
		base.Init();
		questList = this.GetChildByType<XUiC_QuestList>();
		questList.QuestListWindow = this;
		trackButton = (XUiV_Button)GetChildById("trackButton").ViewComponent;
		trackButton.Controller.OnPress += TrackButton_OnPress;
		mapButton = (XUiV_Button)GetChildById("nextButton").ViewComponent;
		mapButton.Controller.OnPress += MapButton_OnPress;
		removeButton = (XUiV_Button)GetChildById("removeButton").ViewComponent;
		removeButton.Controller.OnPress += RemoveButton_Controller_OnPress;
		// This is the horizontal gap between the map and track buttons; ShowTrackButton uses it to
		// slide the map and remove buttons.
		trackXDelta = mapButton.Position.x - trackButton.Position.x;
		// The search field is looked up on the window group rather than this window, and may be
		// absent.
		searchInput = (XUiC_TextInput)windowGroup.Controller.GetChildById("searchInput");
		if (searchInput != null)
		{
			searchInput.OnChangeHandler += SearchInput_OnChangeHandler;
			searchInput.Text = string.Empty;
		}
		GetChildById("previousPageButton").OnPress += HandlePrevPage;
		GetChildById("nextPageButton").OnPress += HandleNextPage;
		pageDownFunc = HandlePageDown;
		pageUpFunc = HandlePageUp;
		currentPageLabel = (XUiV_Label)GetChildById("pageLabel").ViewComponent;
		// Entries per page come from the list's Length, which the list sets in its own Init.
		entryPerPage = questList.Length;
	}

	private void MapButton_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		if (questList.SelectedEntry != null && questList.SelectedEntry.Quest != null)
		{
			Quest quest = questList.SelectedEntry.Quest;
			if (quest.HasPosition)
			{
				// The map window opens first, and then the map area is centred on the quest
				// position.
				XUiC_WindowSelector.OpenSelectorAndWindow(base.xui.playerUI.entityPlayer, "map");
				((XUiC_MapArea)base.xui.GetWindow("mapArea").Controller).PositionMapAt(quest.Position);
			}
			else
			{
				GameManager.ShowTooltip(base.xui.playerUI.entityPlayer, Localization.Get("xuiMapNoCoordinates"));
			}
		}
	}

	private void TrackButton_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		if (questList.SelectedEntry == null)
		{
			return;
		}
		Quest quest = questList.SelectedEntry.Quest;
		// Only active quests can be tracked. The toggle also sets or clears the journal's tracked
		// quest and forces the tracker to refresh.
		if (quest != null && quest.Active)
		{
			quest.Tracked = !quest.Tracked;
			base.xui.playerUI.entityPlayer.QuestJournal.TrackedQuest = (quest.Tracked ? quest : null);
			base.xui.playerUI.entityPlayer.QuestJournal.ForceRefreshTrackedQuest();
		}
	}

	private void SearchInput_OnChangeHandler(XUiController _sender, string _text)
	{
		// A new search restarts both this window and the list at page 0. The dirty flag makes the
		// next Update rebuild the filtered list.
		Page = 0;
		searchFilter = _text;
		questList.Page = 0;
		IsDirty = true;
	}

	private void HandleNextPage(XUiController _sender, OnPressEventArgs _e)
	{
		// The next-page button calls HandlePageUp and the previous-page button calls
		// HandlePageDown; "up" means a higher page index.
		HandlePageUp();
	}

	private void HandlePrevPage(XUiController _sender, OnPressEventArgs _e)
	{
		HandlePageDown();
	}

	public void HandlePageDown()
	{
		if (Page > 0)
		{
			Page--;
			questList.Page = Page;
		}
	}

	public void HandlePageUp()
	{
		// The page advances only if the next page would start inside the list. For example, with 8
		// per page and 17 quests, page 1 may advance because 16 < 17, but page 2 may not because
		// 24 is not below 17.
		if ((Page + 1) * entryPerPage < filteredQuest.Count)
		{
			Page++;
			questList.Page = Page;
		}
	}

	private void RemoveButton_Controller_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		if (questList.SelectedEntry != null)
		{
			base.xui.playerUI.entityPlayer.QuestJournal.RemoveQuest(questList.SelectedEntry.Quest);
		}
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (IsDirty)
		{
			// An empty search keeps every quest; otherwise the quest class name must contain the
			// text, using the ordinal, case-sensitive string.Contains. Ordering on !Active puts
			// active quests first, then orders by FinishTime with the latest first.
			filteredQuest = (from a in player.QuestJournal.quests
				where searchFilter == string.Empty || QuestClass.GetQuest(a.ID).Name.Contains(searchFilter)
				orderby !a.Active, a.FinishTime descending
				select a).ToList();
			questList.SetQuestList(filteredQuest);
			IsDirty = false;
		}
		if (ViewComponent.IsVisible)
		{
			// Paging input is read only while the window is visible, using the delegates cached in
			// Init.
			XUi.HandlePaging(base.xui, pageUpFunc, pageDownFunc);
		}
	}

	public override void OnOpen()
	{
		base.OnOpen();
		player = base.xui.playerUI.entityPlayer;
		player.QuestJournal.QuestAccepted += QuestJournal_QuestAccepted;
		player.QuestJournal.QuestRemoved += QuestJournal_QuestRemoved;
		// The track button is hidden in split screen.
		ShowTrackButton(!LocalPlayerManager.isSplitScreen);
		IsDirty = true;
	}

	public override void OnClose()
	{
		base.OnClose();
		player.QuestJournal.QuestAccepted -= QuestJournal_QuestAccepted;
		player.QuestJournal.QuestRemoved -= QuestJournal_QuestRemoved;
	}

	private void QuestJournal_QuestAccepted(Quest q)
	{
		IsDirty = true;
	}

	private void QuestJournal_QuestRemoved(Quest q)
	{
		IsDirty = true;
		// Removing the tracked quest also clears the tracker's quest.
		if (q == base.xui.QuestTracker.TrackedQuest)
		{
			base.xui.QuestTracker.TrackedQuest = null;
		}
	}

	public void ShowTrackButton(bool _show)
	{
		trackButton.IsVisible = _show;
		// Visibility is always applied, but the buttons move only when the value changes, so
		// repeated calls never shift them twice. Showing adds trackXDelta to the map and remove
		// buttons' x, and hiding subtracts it.
		if (isTrackButtonVisible == _show)
		{
			return;
		}
		isTrackButtonVisible = _show;
		trackButton.Enabled = _show;
		Vector3 localPosition = mapButton.UiTransform.localPosition;
		Vector3 localPosition2 = removeButton.UiTransform.localPosition;
		if (_show)
		{
			mapButton.UiTransform.localPosition = new Vector3(localPosition.x + (float)trackXDelta, localPosition.y, localPosition.z);
			removeButton.UiTransform.localPosition = new Vector3(localPosition2.x + (float)trackXDelta, localPosition2.y, localPosition2.z);
		}
		else
		{
			mapButton.UiTransform.localPosition = new Vector3(localPosition.x - (float)trackXDelta, localPosition.y, localPosition.z);
			removeButton.UiTransform.localPosition = new Vector3(localPosition2.x - (float)trackXDelta, localPosition2.y, localPosition2.z);
		}
	}
}
