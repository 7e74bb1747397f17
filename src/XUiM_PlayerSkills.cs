/// <summary>
/// UI model that adds no members to XUiModel.
/// </summary>
public class XUiM_PlayerSkills : XUiModel
{
}
