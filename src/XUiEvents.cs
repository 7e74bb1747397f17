/// <summary>The handlers of the UI's events; the controllers and models raise them.</summary>
public delegate void XUiEvent_OnPressEventHandler(XUiController _sender, OnPressEventArgs _e);

public delegate void XUiEvent_OnHoverEventHandler(XUiController _sender, OnHoverEventArgs _e);

public delegate void XUiEvent_OnVisibilityChanged(XUiController _sender, OnVisibilityEventArgs _e);

public delegate void XUiEvent_OnCountChanged(XUiController _sender, OnCountChangedEventArgs _e);

public delegate void XUiEvent_RefreshEquipment(XUiM_PlayerEquipment _playerEquipment);

public delegate void XUiEvent_EquipmentSlotSetOutsideSlots(XUiM_PlayerEquipment _playerEquipment, EquipmentSlots _slot, ItemStack _stack);

public delegate void XUiEvent_TrackedQuestChanged();

public delegate void XUiEvent_SlotChangedEventHandler(int _slotNumber, ItemStack _stack);

public delegate void XUiEvent_MenuItemClicked(MenuItemEntry _item);
