using UMA;

/// <summary>
/// The model of an entity made with the character library: its avatar, whose builds the
/// character window's preview follows.
/// </summary>
public class EModelUMA : EModel
{
	public UMADynamicAvatar umaDynamicAvatar;

	public void AddOnCharacterUpdatedListener(XUiC_CharacterFrameWindow _frame)
	{
		this.umaDynamicAvatar.umaData.OnCharacterUpdated += _frame.umaData_OnCharacterUpdated;
	}

	public void RemoveOnCharacterUpdatedListener(XUiC_CharacterFrameWindow _frame)
	{
		this.umaDynamicAvatar.umaData.OnCharacterUpdated -= _frame.umaData_OnCharacterUpdated;
	}
}
