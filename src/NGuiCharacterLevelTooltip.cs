/*
 * Shows the info popup with experience figures while the pointer is over this element, and hides
 * it when the pointer leaves. isShowingInfo records whether hovering opened the popup, so
 * disabling the element hides the popup only in that case.
 */
using UnityEngine;

public class NGuiCharacterLevelTooltip : MonoBehaviour 
{	
	private LocalPlayerUI	playerUI;
    private bool isShowingInfo;

	private void Awake()
	{
		playerUI = GetComponentInParent<LocalPlayerUI>();
	}

    protected void OnDisable()
    {
        if (isShowingInfo)
        {
            playerUI.nguiWdwInfoPopup.Hide();
        }
    }

	protected void OnHover(bool _isOver)
	{
        isShowingInfo = _isOver;
        if (_isOver)
		{
			EntityPlayerLocal ep = playerUI.entityPlayer;
			playerUI.nguiWdwInfoPopup.Show(Localization.Get("LBL_XP_2_NEXT_LEVEL", string.Empty), string.Format(Localization.Get("LBL_XP_TOTAL", string.Empty), ep.ExpToNextLevel, ep.ExpToNextLevel + ep.GetExpForNextLevel()));
		} else {
            playerUI.nguiWdwInfoPopup.Hide();
		}
	}
}
