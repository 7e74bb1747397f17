/// <summary>The handlers of the UI's events; the controllers and models raise them.</summary>
public delegate void XUiEvent_OnPressEventHandler(XUiController _sender, OnPressEventArgs _e);

/// <summary>
/// Hovered raises this with the pointer's over state, before the controller's own OnHovered runs.
/// </summary>
public delegate void XUiEvent_OnHoverEventHandler(XUiController _sender, OnHoverEventArgs _e);

/// <summary>
/// VisibilityChanged raises this with IsVisible set, and no overridable handler runs after it, so a
/// controller hears visibility only by subscribing.
/// </summary>
public delegate void XUiEvent_OnVisibilityChanged(XUiController _sender, OnVisibilityEventArgs _e);

public delegate void XUiEvent_OnCountChanged(XUiController _sender, OnCountChangedEventArgs _e);

public delegate void XUiEvent_RefreshEquipment(XUiM_PlayerEquipment _playerEquipment);

public delegate void XUiEvent_EquipmentSlotSetOutsideSlots(XUiM_PlayerEquipment _playerEquipment, EquipmentSlots _slot, ItemStack _stack);

public delegate void XUiEvent_TrackedQuestChanged();

public delegate void XUiEvent_SlotChangedEventHandler(int _slotNumber, ItemStack _stack);

public delegate void XUiEvent_MenuItemClicked(MenuItemEntry _item);

/// <summary>
/// Scrolled raises this with the wheel's delta, before the controller's own OnScrolled runs.
/// </summary>
public delegate void XUiEvent_OnScrollEventHandler(XUiController _sender, OnScrollEventArgs _e);

public delegate void XUiEvent_ToolLockChangeEventHandler(int _slotNumber, ItemStack _stack, bool _locked);

public delegate void XUiEvent_ToggleButtonValueChanged(XUiC_ToggleButton _sender, bool _newValue);

public delegate void XUiEvent_InputOnChangedEventHandler(XUiController _sender, string _text);

public delegate void XUiEvent_InputOnSubmitEventHandler(XUiController _sender, string _text);

public delegate void XUiEvent_InputOnAbortedEventHandler(XUiController _sender);

public delegate void XUiEvent_ListSelectionChangedEventHandler(XUiC_ListEntry _previousEntry, XUiC_ListEntry _newEntry);

public delegate void XUiEvent_CategoryChangedEventHandler(string _categoryName, string _displayName, string _icon);

public delegate void XUiEvent_PageNumberChangedEventHandler(int _pageNumber);

public delegate void XUiEvent_RecipeChangedEventHandler(Recipe _recipe, XUiC_RecipeEntry _recipeEntry);

/// <summary>
/// The type of XUiController's OnDrag event.
/// </summary>
public delegate void XUiEvent_OnDragEventHandler(XUiController _sender, OnDragEventArgs _e);

public delegate void XUiEvent_SelectedColorChanged(UnityEngine.Color _color);

public delegate void XUiEvent_SelectedLayerChanged(int _layer);
