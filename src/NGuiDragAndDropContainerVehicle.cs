using UnityEngine;

public class NGuiDragAndDropContainerVehicle : MonoBehaviour 
{
	
    public NGuiWdwVehicle vehicleWindow;
    private LocalPlayerUI playerUI;
	private NGuiDragAndDropItemRoot dadItemRoot;
	
    private void Start() 
    {
        playerUI = GetComponentInParent<LocalPlayerUI>();
		dadItemRoot = playerUI.nguiDragAndDropItemRoot;
    }

	protected void OnClick()
	{
		if (dadItemRoot.item == null)
		{
			return;
		}
		//first we decide between left and right mouse click. if right-clicked, we set the count to 1 (half the stack with shift)
		int count = 0;
        // Only a left (-1) or right (-2) click installs a part; any other touch does nothing. A
        // vehicle slot takes one part, so either button removes exactly one item from the held stack.
        if (playerUI.uiCamera.currentTouchID == -1)
        {
            count = dadItemRoot.item.GetItemStack().count;
        }
        else if (playerUI.uiCamera.currentTouchID == -2)
        {
            count = Mathf.Max(1, Input.GetKey(KeyCode.LeftShift) ? dadItemRoot.item.GetItemStack().count / 2 : 1);
        }
        else
        {
            return;
        }
        ItemStack itemstack = ItemStack.Empty.Clone();
		ItemClass itemClass = ItemClass.GetForId(this.dadItemRoot.item.GetItemStack().itemValue.type);
		int slotIndex = -1;
		string slotName = NGuiInvGridEquipment.GetUISlot(this.dadItemRoot.item.GetItemStack().itemValue.type);
        if (string.IsNullOrEmpty(itemClass.VehicleSlotType))
        {
            return;
        }
        Vehicle vehicle = vehicleWindow.GetVehicle();
        // Picks an empty part (item type 0) whose slot type matches the item's; if several match,
        // the last one wins. No empty matching part ends the click.
        for (int i = 0; i < vehicle.GetParts().Count; i++)
        {
            ItemValue itemValue = vehicle.GetParts()[i].GetItemValue();
            if (itemValue.type == 0)
            {
                if (vehicle.GetParts()[i].GetSlotType() == itemClass.VehicleSlotType)
                {
                    slotIndex = i;
                }
            }
        }
        if(slotIndex < 0)
        {
            return;
        }
        // The part is set by the slot's tag from the held item value, and the window is rebuilt
        // after the held stack is decremented.
        vehicle.SetPartInSlot(vehicle.GetParts()[slotIndex].GetTag(), this.dadItemRoot.item.GetItemStack().itemValue);
        NGuiInvGrid.EnableSlotColliders(this.dadItemRoot, true);
		this.dadItemRoot.item.DecItemStack(1);
        vehicleWindow.Initialize();
	}
	
	/// <summary>
	/// Expects the item three first-child levels down, as in the equipment container; a missing
	/// level makes GetChild throw.
	/// </summary>
	public static NGuiDragAndDropItem GetDragAndDropItem(Transform _slot)
	{
		_slot = _slot.GetChild(0);
		_slot = _slot.GetChild(0);
		_slot = _slot.GetChild(0);
		for (int i = 0; i < _slot.childCount; i++)
		{
			Transform child = _slot.GetChild(i);
			if (child.GetComponent<NGuiDragAndDropItem>() != null)
			{
				return child.GetComponent<NGuiDragAndDropItem>();
			}
		}
		return null;
	}
}
