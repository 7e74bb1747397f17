/// <summary>Offers the quest of a quest note read from the player's items; the note's slot stays locked meanwhile.</summary>
public class XUiC_QuestOfferWindow : XUiController
{
	public XUiC_ItemStack ItemStackController;
}
