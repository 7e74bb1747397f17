/// <summary>The parts, attachment and ammunition of the item the info window shows.</summary>
public class XUiC_PartList : XUiController
{
	public ItemStack MainItem;

	/// <summary>
	/// Starts as an empty array, not null; SetSlots keeps the caller's array itself, not a copy, so
	/// later changes to that array show here.
	/// </summary>
	public ItemValue[] Parts = new ItemValue[0];

	public ItemValue Attachment = ItemValue.None;

	public ItemValue Ammo = ItemValue.None;

	public int AmmoCount;

	public void SetMainItem(ItemStack _stack)
	{
		this.MainItem = _stack;
	}

	public void SetSlots(ItemValue[] _parts)
	{
		this.Parts = _parts;
	}

	public void SetAttachmentSlot(ItemValue _attachment)
	{
		this.Attachment = _attachment;
	}

	/// <summary>
	/// Sets the ammunition and its count in one call; the count is stored as given, unchecked.
	/// </summary>
	public void SetAmmoSlot(ItemValue _ammo, int _count)
	{
		this.Ammo = _ammo;
		this.AmmoCount = _count;
	}
}
