/*
 * Builds a menu of plain and toggle buttons for level-editing visibility options, using fixed
 * slots found under one child container during Init. The first OnOpen fills the slots once, in
 * order, from selection-box categories, several scene and chunk visibility flags, and the actions
 * of an active selection tool. Each slot's NGuiAction decides which of its two controls stays
 * visible. Update then copies each action's checked or enabled state onto its control. Three
 * recursive helpers walk a found scene object's transform tree and switch matching children on or
 * off.
 */
using System.Collections.Generic;
using UnityEngine;

public class XUiC_LevelToolsWindow : XUiController
{
	public new static string ID = string.Empty;

	private XUiC_SimpleButton[] menuButtons;

	private XUiC_ToggleButton[] menuToggleButtons;

	/// <summary>
	/// Parallel to the two button arrays: slot i holds the action for menuButtons[i] and
	/// menuToggleButtons[i], and a null entry leaves the slot blank.
	/// </summary>
	private NGuiAction[] menuActions;

	/// <summary>
	/// Makes OnOpen fill the slots only on the first open, so reopening does not subscribe the
	/// button handlers a second time.
	/// </summary>
	private bool bInitialized;

	/// <summary>
	/// Number of slots used so far, counting blank gap slots, so it can run past the array length.
	/// </summary>
	private int numMenuEntries;

	public override void Init()
	{
		base.Init();
		ID = WindowGroup.ID;
		XUiController childById = GetChildById(A.US.ZZ(271116));
		// The slot count equals the container's child count, and the loop expects every child to
		// hold both kinds of button.
		menuButtons = new XUiC_SimpleButton[childById.Children.Count];
		menuToggleButtons = new XUiC_ToggleButton[childById.Children.Count];
		menuActions = new NGuiAction[childById.Children.Count];
		for (int i = 0; i < childById.Children.Count; i++)
		{
			menuButtons[i] = childById.Children[i].GetChildById(A.US.ZZ(275151)).GetChildByType<XUiC_SimpleButton>();
			menuToggleButtons[i] = childById.Children[i].GetChildById(A.US.ZZ(275164)).GetChildByType<XUiC_ToggleButton>();
		}
	}

	/// <summary>
	/// The new toggle value is ignored; the action's click flips its own state.
	/// </summary>
	private void nguiHelper_OnToggle(NGuiAction _action)
	{
		_action.OnClick();
	}

	private void nguiHelper_OnClicked(NGuiAction _action)
	{
		_action.OnClick();
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (!bInitialized)
		{
			bInitialized = true;
			numMenuEntries = 0;
			foreach (SelectionCategory value in SelectionBoxManager.Instance.GetCategories().Values)
			{
				string categoryName = value.name;
				// The text is a fixed prefix followed by the category name, so the delegates
				// recover the name with Substring at the prefix length.
				NGuiAction nGuiAction = new NGuiAction(A.US.ZZ(275177) + categoryName, null, true);
				nGuiAction.SetClickActionDelegate(delegate
				{
					SelectionBoxManager.Instance.SetVisible(nGuiAction.GetText().Substring(A.US.ZZ(275177).Length), !SelectionBoxManager.Instance.IsVisible(nGuiAction.GetText().Substring(A.US.ZZ(275177).Length)));
				});
				nGuiAction.SetIsCheckedDelegate(() => SelectionBoxManager.Instance.IsVisible(nGuiAction.GetText().Substring(A.US.ZZ(275177).Length)));
				setMenuEntry(ref numMenuEntries, nGuiAction);
				// One specific category gets an extra x-ray toggle placed directly after its own
				// entry.
				if (categoryName == A.US.ZZ(230970))
				{
					setMenuEntry(ref numMenuEntries, new NGuiAction(A.US.ZZ(275188), null, true).SetClickActionDelegate(delegate
					{
						SleeperVolumeToolManager.SetXRay(!SleeperVolumeToolManager.GetXRay());
					}).SetIsCheckedDelegate(() => SleeperVolumeToolManager.GetXRay()));
				}
			}
			// Advancing without setting an entry leaves a null slot, which the loop below hides to
			// form a gap.
			numMenuEntries++;
			setMenuEntry(ref numMenuEntries, new NGuiAction(A.US.ZZ(275213), null, true).SetClickActionDelegate(delegate
			{
				// If the scene object isn't found, the click does nothing, and the flag keeps its
				// value.
				GameObject gameObject = GameObject.Find(A.US.ZZ(157672));
				if (!(gameObject == null))
				{
					GameManager.bShowUnpaintables = !GameManager.bShowUnpaintables;
					setUnpaintablesVisible(GameManager.bShowUnpaintables, gameObject.transform);
				}
			}).SetIsCheckedDelegate(() => GameManager.bShowUnpaintables));
			setMenuEntry(ref numMenuEntries, new NGuiAction(A.US.ZZ(275246), null, true).SetClickActionDelegate(delegate
			{
				GameObject gameObject = GameObject.Find(A.US.ZZ(157672));
				if (!(gameObject == null))
				{
					GameManager.bShowPaintables = !GameManager.bShowPaintables;
					setPaintablesVisible(GameManager.bShowPaintables, gameObject.transform);
				}
			}).SetIsCheckedDelegate(() => GameManager.bShowPaintables));
			setMenuEntry(ref numMenuEntries, new NGuiAction(A.US.ZZ(275275), null, true).SetClickActionDelegate(delegate
			{
				GameObject gameObject = GameObject.Find(A.US.ZZ(157672));
				if (!(gameObject == null))
				{
					GameManager.bShowTerrain = !GameManager.bShowTerrain;
					setTerrainVisible(GameManager.bShowTerrain, gameObject.transform);
				}
			}).SetIsCheckedDelegate(() => GameManager.bShowTerrain));
			NGuiAction nGuiAction2 = new NGuiAction(A.US.ZZ(275300), null, true).SetClickActionDelegate(delegate
			{
				GameManager.bShowDecorBlocks = !GameManager.bShowDecorBlocks;
				// These flags take effect by marking every cached chunk for regeneration, not by
				// walking a scene tree.
				List<Chunk> chunkArrayCopySync = GameManager.Instance.World.ChunkCache.GetChunkArrayCopySync();
				foreach (Chunk item in chunkArrayCopySync)
				{
					item.NeedsRegeneration = true;
				}
			}).SetIsCheckedDelegate(() => GameManager.bShowDecorBlocks);
			setMenuEntry(ref numMenuEntries, nGuiAction2);
			NGuiAction nGuiAction3 = new NGuiAction(A.US.ZZ(275321), null, true).SetClickActionDelegate(delegate
			{
				GameManager.bShowLootBlocks = !GameManager.bShowLootBlocks;
				List<Chunk> chunkArrayCopySync = GameManager.Instance.World.ChunkCache.GetChunkArrayCopySync();
				foreach (Chunk item in chunkArrayCopySync)
				{
					item.NeedsRegeneration = true;
				}
			}).SetIsCheckedDelegate(() => GameManager.bShowLootBlocks);
			setMenuEntry(ref numMenuEntries, nGuiAction3);
			IBlockTool blockTool;
			// Only a BlockToolSelection contributes actions; for any other tool blockTool stays
			// null and this section is skipped.
			if (GameManager.Instance.GetActiveBlockTool() is BlockToolSelection)
			{
				IBlockTool activeBlockTool = GameManager.Instance.GetActiveBlockTool();
				blockTool = activeBlockTool;
			}
			else
			{
				blockTool = null;
			}
			BlockToolSelection blockToolSelection = (BlockToolSelection)blockTool;
			if (blockToolSelection != null)
			{
				numMenuEntries++;
				foreach (NGuiAction action in blockToolSelection.GetActions())
				{
					// Separator actions become blank slots rather than buttons.
					if (action == NGuiAction.Separator)
					{
						numMenuEntries++;
					}
					else
					{
						setMenuEntry(ref numMenuEntries, action);
					}
				}
			}
		}
		// For used slots, hide the control that doesn't match the action's kind, or both when the
		// slot is null.
		for (int j = 0; j < numMenuEntries && j < menuButtons.Length; j++)
		{
			if (menuActions[j] == null)
			{
				menuButtons[j].ViewComponent.IsVisible = false;
				menuToggleButtons[j].ViewComponent.IsVisible = false;
			}
			else if (menuActions[j].IsToggle())
			{
				menuButtons[j].ViewComponent.IsVisible = false;
			}
			else
			{
				menuToggleButtons[j].ViewComponent.IsVisible = false;
			}
		}
		if (numMenuEntries >= menuButtons.Length)
		{
			return;
		}
		// Slots past the last entry hide both controls.
		for (int k = numMenuEntries; k < menuButtons.Length; k++)
		{
			menuButtons[k].ViewComponent.IsVisible = false;
			menuToggleButtons[k].ViewComponent.IsVisible = false;
		}
	}

	private void setMenuEntry(ref int _idx, NGuiAction _action)
	{
		// When slots run out, the action is dropped with a warning but _idx still advances, which
		// is why the loops check both bounds.
		if (_idx >= menuActions.Length)
		{
			Log.Warning(A.US.ZZ(275340));
		}
		else
		{
			menuActions[_idx] = _action;
			if (_action != null)
			{
				string text = _action.GetText();
				if (_action.GetHotkey() != null)
				{
					// A hotkey, if any, is appended to the label between two fixed strings.
					text = text + A.US.ZZ(63647) + _action.GetHotKeyAsString() + A.US.ZZ(2845);
				}
				if (_action.IsToggle())
				{
					menuToggleButtons[_idx].Label = text;
					// Each call adds another handler, so bInitialized is what keeps this to one
					// per slot.
					menuToggleButtons[_idx].OnValueChanged += delegate(XUiC_ToggleButton _sender, bool _b)
					{
						nguiHelper_OnToggle(_action);
					};
				}
				else
				{
					menuButtons[_idx].Label = text;
					menuButtons[_idx].OnPressed += delegate
					{
						nguiHelper_OnClicked(_action);
					};
				}
			}
		}
		_idx++;
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// Toggles show IsChecked and plain buttons follow IsEnabled, so outside changes to the
		// flags appear here.
		for (int i = 0; i < numMenuEntries && i < menuActions.Length; i++)
		{
			if (menuActions[i] != null)
			{
				if (menuActions[i].IsToggle())
				{
					menuToggleButtons[i].Value = menuActions[i].IsChecked();
				}
				else
				{
					menuButtons[i].Enabled = menuActions[i].IsEnabled();
				}
			}
		}
	}

	private void setUnpaintablesVisible(bool show, Transform _transform)
	{
		// A matching child is switched as a whole and its descendants aren't searched, while
		// non-matching children are searched recursively.
		for (int i = 0; i < _transform.childCount; i++)
		{
			Transform child = _transform.GetChild(i);
			if (child.name == A.US.ZZ(243811))
			{
				child.gameObject.SetActive(show);
			}
			else if (child.name == A.US.ZZ(275461) || child.name == A.US.ZZ(275474) || child.name == A.US.ZZ(275503) || child.name == A.US.ZZ(275516))
			{
				child.gameObject.SetActive(show);
			}
			else if (child.childCount > 0)
			{
				setUnpaintablesVisible(show, child);
			}
		}
	}

	private void setPaintablesVisible(bool show, Transform _transform)
	{
		for (int i = 0; i < _transform.childCount; i++)
		{
			Transform child = _transform.GetChild(i);
			// Same walk as setUnpaintablesVisible, with its own set of names.
			if (child.name == A.US.ZZ(275545) || child.name == A.US.ZZ(275558))
			{
				child.gameObject.SetActive(show);
			}
			else if (child.childCount > 0)
			{
				setPaintablesVisible(show, child);
			}
		}
	}

	private void setTerrainVisible(bool show, Transform _transform)
	{
		for (int i = 0; i < _transform.childCount; i++)
		{
			Transform child = _transform.GetChild(i);
			// Same walk again, matching a separate pair of names.
			if (child.name == A.US.ZZ(243010) || child.name == A.US.ZZ(275587))
			{
				child.gameObject.SetActive(show);
			}
			else if (child.childCount > 0)
			{
				setTerrainVisible(show, child);
			}
		}
	}
}
