/// <summary>
/// Fills the icon sub-popup. On Init, each child whose first child is an entry gives that entry its
/// row index and a sprite from the fixed name list; the modulo cycles the list, so row 12 with ten
/// names gets the third one. ResetEntries clears every entry's highlight and runs before the
/// sub-popup is shown.
/// </summary>
public class XUiC_MapSubPopupList : XUiController
{
	public override void Init()
	{
		base.Init();
		for (int i = 0; i < base.children.Count; i++)
		{
			XUiController xuiController = base.children[i].Children[0];
			if (xuiController is XUiC_MapSubPopupEntry)
			{
				XUiC_MapSubPopupEntry xuiC_MapSubPopupEntry = (XUiC_MapSubPopupEntry)xuiController;
				xuiC_MapSubPopupEntry.SetIndex(i);
				xuiC_MapSubPopupEntry.SetSpriteName(XUiC_MapSubPopupList.spriteNames[i % XUiC_MapSubPopupList.spriteNames.Length]);
			}
		}
	}

	internal void ResetEntries()
	{
		for (int i = 0; i < base.children.Count; i++)
		{
			XUiController xuiController = base.children[i].Children[0];
			if (xuiController is XUiC_MapSubPopupEntry)
			{
				XUiC_MapSubPopupEntry xuiC_MapSubPopupEntry = (XUiC_MapSubPopupEntry)xuiController;
				xuiC_MapSubPopupEntry.Reset();
			}
		}
	}

	private static string[] spriteNames = new string[]
	{
		"ui_game_symbol_shovel",
		"ui_game_symbol_saw",
		"ui_game_symbol_switch_on",
		"ui_game_symbol_swap_target",
		"ui_game_symbol_lock",
		"ui_game_symbol_target_officer",
		"ui_game_symbol_key",
		"ui_game_symbol_cart",
		"ui_game_symbol_bed",
		"ui_game_symbol_grand_trunk"
	};
}
