/*
 * Displays one quest as a row in the quest list. Setting Quest caches the quest's QuestClass and
 * marks the row dirty. Update then forces a binding refresh, and GetBindingValue supplies the
 * title, state icons, tracked flag and horizontal distance text. Sprite names for the state icons
 * come from element attributes through ParseAttribute. Hover state is kept in IsHovered: OnHovered
 * changes it, and Update sends a hover-out once the UI camera no longer points at this row.
 */
using UnityEngine;

public class XUiC_QuestEntry : XUiController
{
	/// <summary>
	/// The icon fields hold sprite names set by ParseAttribute, and they stay null when the
	/// matching attribute is absent.
	/// </summary>
	private string questInProgressIcon;

	private string questCompletedIcon;

	private string questFailedIcon;

	private string questFailedStatusIcon;

	private string questUntrackedIcon;

	private string questTrackedIcon;

	public bool Selected;

	public bool IsHovered;

	private QuestClass questClass;

	private Quest quest;

	private XUiC_QuestWindowGroup questUIHandler;

	private bool tracked;

	public Quest Quest
	{
		get
		{
			return quest;
		}
		set
		{
			quest = value;
			// The QuestClass for the quest's ID is cached so the bindings can read its name and
			// icon; setting null clears it. Setting IsDirty makes the next Update force all
			// bindings.
			questClass = ((quest != null) ? QuestClass.GetQuest(quest.ID) : null);
			IsDirty = true;
		}
	}

	public XUiC_QuestWindowGroup QuestUIHandler
	{
		get
		{
			return questUIHandler;
		}
		set
		{
			questUIHandler = value;
		}
	}

	public bool Tracked
	{
		get
		{
			return tracked;
		}
		set
		{
			tracked = value;
		}
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		// flag guards every binding that depends on the quest: with no quest, the text bindings
		// become empty and "tracked" becomes "false".
		bool flag = quest != null;
		switch (binding.FieldName)
		{
		case "label_title":
			value = (flag ? questClass.Name : string.Empty);
			return true;
		case "icon_title":
			value = string.Empty;
			if (flag)
			{
				// A failed quest shows the failed-status icon in place of the class icon.
				value = ((quest.CurrentState != Quest.QuestState.Failed) ? questClass.Icon : questFailedStatusIcon);
			}
			return true;
		case "background_name":
			value = "";
			if (flag)
			{
				switch (quest.CurrentState)
				{
				case Quest.QuestState.InProgress:
					value = questInProgressIcon;
					break;
				case Quest.QuestState.Completed:
					value = questCompletedIcon;
					break;
				case Quest.QuestState.Failed:
					value = questFailedIcon;
					break;
				}
			}
			return true;
		case "track_background_name":
			value = "";
			if (flag)
			{
				// Every state other than InProgress, Failed included, uses the completed icon
				// here.
				if (quest.CurrentState == Quest.QuestState.InProgress)
				{
					value = questInProgressIcon;
				}
				else
				{
					value = questCompletedIcon;
				}
			}
			return true;
		case "track_background":
			// Selection blanks the track background; when the row is not selected, hover chooses
			// between the tracked and untracked icons.
			value = (Selected ? "" : (IsHovered ? questTrackedIcon : questUntrackedIcon));
			return true;
		case "selected_background":
			value = (Selected ? "" : "ui_game_symbol_quest_01");
			return true;
		case "tracked":
			value = (flag ? quest.Tracked.ToString() : "false");
			return true;
		case "distance":
		{
			// Only an active quest with a position gets a distance. The Y components are zeroed so
			// the figure is horizontal distance, for example 2400 m becomes num 2.4 with the
			// kilometre suffix and shows as "2".
			if (flag && quest.Active)
			{
				if (quest.HasPosition)
				{
					Vector3 position = quest.Position;
					Vector3 position2 = base.xui.playerUI.entityPlayer.GetPosition();
					position.y = 0f;
					position2.y = 0f;
					float num = (position - position2).magnitude;
					// num2 keeps the distance in metres for the nearby check, because num may
					// already have been divided by 1000.
					float num2 = num;
					string suffix = "xuiMapDistanceSuffixMeter";
					if (num >= 1000f)
					{
						num /= 1000f;
						suffix = "xuiMapDistanceSuffixKilometer";
					}
					// Inside the initial treasure radius, the player's TreasureRadius skill
					// adjusts that radius, clamped to 0..13. A distance under the adjusted radius
					// shows the nearby text instead of a number.
					if (num2 < ObjectiveTreasureChest.TreasureRadiusInitial)
					{
						float base_value = ObjectiveTreasureChest.TreasureRadiusInitial;
						base.xui.playerUI.entityPlayer.Skills.ModifyValue(Skill.Effects.TreasureRadius, ref base_value);
						base_value = Mathf.Clamp(base_value, 0f, 13f);
						if (num2 < base_value)
						{
							value = "xuiMapNearby " + suffix;
						}
						else
						{
							value = num.ToCultureInvariantString("0") + " " + suffix;
						}
					}
					else
					{
						value = num.ToCultureInvariantString("0") + " " + suffix;
					}
				}
				else
				{
					value = string.Empty;
				}
			}
			else
			{
				value = string.Empty;
			}
			return true;
		}
		default:
			return false;
		}
	}

	public override void Init()
	{
		base.Init();
		IsDirty = true;
	}

	protected override void OnHovered(OnHoverEventArgs _e)
	{
		base.OnHovered(_e);
		// With no quest, hover is cleared with no refresh or sound. Otherwise bindings refresh
		// only when the hover state actually changes, and the sound plays only on entering.
		if (Quest == null)
		{
			IsHovered = false;
		}
		else if (IsHovered != _e.IsOver)
		{
			IsHovered = _e.IsOver;
			RefreshBindings();
			if (_e.IsOver)
			{
				Audio.Manager.PlayInsidePlayerHead("party_pve_invite_received");
			}
		}
	}

	public override void Update(float _dt)
	{
		// All bindings are forced only when the row is dirty, and the flag is then cleared. Init,
		// the Quest setter, Refresh and the list's tracker handler set it.
		RefreshBindings(IsDirty);
		IsDirty = false;
		base.Update(_dt);
		// If IsHovered is still set but the UI camera hovers another object, a hover-out is sent
		// so the hover state and bindings reset.
		if (IsHovered && base.xui.playerUI.uiCamera.hoveredObject != ViewComponent.UiTransform.gameObject)
		{
			OnHovered(new OnHoverEventArgs(_isOver: false));
		}
	}

	public void Refresh()
	{
		IsDirty = true;
	}

	public override bool ParseAttribute(string name, string value, XUiController _parent)
	{
		switch (name)
		{
		case "icon_in_progress":
			questInProgressIcon = value;
			return true;
		case "icon_completed":
			questCompletedIcon = value;
			return true;
		case "icon_failed_status":
			questFailedStatusIcon = value;
			return true;
		case "icon_failed":
			questFailedIcon = value;
			return true;
		case "icon_tracked":
			questTrackedIcon = value;
			return true;
		case "icon_untracked":
			questUntrackedIcon = value;
			return true;
		default:
			// Unrecognised attributes go to the base parser.
			return base.ParseAttribute(name, value, _parent);
		}
	}
}
