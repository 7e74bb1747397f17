/*
 * Drives one trader grid slot for an item stack. Setting Item resolves the stack's ItemClass and
 * refreshes the data bindings. GetBindingValue then answers each bound field from the stack, the
 * item class or block, and the trader: name, icon, tint, quality, durability, price, markup and
 * currency. Selection and hover change the background sprite and colour. Refresh clears a stack
 * whose count has reached zero, tells the trader window to rebuild, and updates the info window
 * for the selected entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class XUiC_TraderItemEntry : XUiC_SelectableEntry {
    private ItemStack itemStack;
    private ItemClass itemClass;
    private bool isDirty;
    private bool isHovered;
    private bool isLocked;
    public int SlotIndex;
    private XUiV_Sprite background;
    private XUiC_TraderWindow traderWindow;
    private XUiC_ItemInfoWindow infoWindow;
    /// <summary>
    /// This is static, so all entries share it, and it is built on the first binding lookup. It
    /// maps binding field names to the case numbers used in the switch below.
    /// </summary>
    private static Dictionary<string, int> bindingIndices;

    public XUiC_TraderWindow TraderWindow {
        get {
            return traderWindow;
        }
        set {
            traderWindow = value;
        }
    }

    public XUiC_ItemInfoWindow InfoWindow {
        get {
            return infoWindow;
        }
        set {
            infoWindow = value;
        }
    }

    public ItemStack Item {
        get {
            return itemStack;
        }
        set {
            itemStack = value;
            isDirty = true;
            itemClass = itemStack == null ? null : ItemClass.GetForId(itemStack.itemValue.type);
            RefreshBindings();
            if (itemStack != null)
                return;
            // An empty slot goes back to the unselected grey, the same colour SelectedChanged and
            // OnHovered use.
            background.Color = new Color32(64, 64, 64, byte.MaxValue);
        }
    }

    protected override void SelectedChanged(bool isSelected) {
        if (background == null)
            return;
        // Selected uses full white and the second sprite name, and unselected uses grey 64 and the
        // first.
        background.Color = !isSelected ? new Color32(64, 64, 64, byte.MaxValue) : new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
        background.SpriteName = !isSelected ? A.US.ZZ(263913) : A.US.ZZ(263934);
    }

    public override void Init() {
        base.Init();
        for (var index = 0; index < children.Count; ++index) {
            XUiView viewComponent = children[index].ViewComponent;
            // The background is found by lower-cased child ID. If several children match, the last
            // one wins; if none do, background stays null and SelectedChanged and OnHovered skip
            // their colour changes.
            if (viewComponent.ID.ToLower() == A.US.ZZ(263840))
                background = viewComponent as XUiV_Sprite;
        }
        isDirty = true;
    }

    protected override void OnHovered(OnHoverEventArgs _e) {
        isHovered = _e.IsOver;
        // The hover highlight applies only to filled, unselected slots, so it never overwrites the
        // white selected colour. The sound plays only when the pointer enters.
        if (background != null && itemStack != null && !Selected) {
            if (_e.IsOver) {
                background.Color = new Color32(96, 96, 96, byte.MaxValue);
                Audio.Manager.PlayInsidePlayerHead(A.US.ZZ(263971));
            } else
                background.Color = new Color32(64, 64, 64, byte.MaxValue);
        }
        base.OnHovered(_e);
    }

    public override bool GetBindingValue(ref string value, BindingItem binding) {
        string fieldName = binding.FieldName;
        if (fieldName == null) return false;
        if (bindingIndices == null)
            bindingIndices = new Dictionary<string, int>(12) {
                {
                    A.US.ZZ(289568),
                    0
                }, {
                    A.US.ZZ(265110),
                    1
                }, {
                    A.US.ZZ(270019),
                    2
                }, {
                    A.US.ZZ(265093),
                    3
                }, {
                    A.US.ZZ(273978),
                    4
                }, {
                    A.US.ZZ(274005),
                    5
                }, {
                    A.US.ZZ(289583),
                    6
                }, {
                    A.US.ZZ(274036),
                    7
                }, {
                    A.US.ZZ(289614),
                    8
                }, {
                    A.US.ZZ(289635),
                    9
                }, {
                    A.US.ZZ(289654),
                    10
                }, {
                    A.US.ZZ(265405), 11
                }
            };
        int result;
        // Field names missing from the table return false rather than setting a value.
        if (!bindingIndices.TryGetValue(fieldName, out result))
            return false;
        switch (result) {
            case 0:
                // Reports as a bool string whether the slot holds a stack.
                value = (itemStack != null).ToString();
                return true;
            case 1:
                value = string.Empty;
                // Blocks take their name from Block.list and other items from the item class. A
                // count other than 1 is formatted together with the count, while a count of
                // exactly 1 gives the bare name.
                if (itemStack != null)
                    value = itemStack.count != 1
                        ? string.Format(A.US.ZZ(74499), itemClass.IsBlock()
                            ? Block.list[itemStack.itemValue.type].GetLocalizedBlockName()
                            : itemClass.localizedName, itemStack.count)
                        : !itemClass.IsBlock()
                            ? itemClass.localizedName
                            : Block.list[itemStack.itemValue.type].GetLocalizedBlockName();
                return true;
            case 2:
                Color32 color32 = Color.white;
                if (itemStack != null && itemClass != null)
                    color32 = itemClass.GetIconTint();
                // The tint is white for an empty slot, and its four channels fill the format
                // placeholders.
                value = string.Format(A.US.ZZ(232820), color32.r, color32.g, color32.b, color32.a);
                return true;
            case 3:
                value = itemStack == null ? string.Empty : itemClass.GetIconName();
                return true;
            case 4:
                // Only a positive MaxUseTimes counts as having durability, the same test used in
                // cases 5 and 7.
                value = (itemStack != null && itemStack.itemValue.MaxUseTimes > 0).ToString();
                return true;
            case 5:
                if (itemStack != null && itemStack.itemValue.MaxUseTimes > 0) {
                    Color32 qualityColor = QualityInfo.GetQualityColor(itemStack.itemValue.Quality);
                    value = string.Format(A.US.ZZ(232820), qualityColor.r, qualityColor.g, qualityColor.b,
                        qualityColor.a);
                } else
                    value = A.US.ZZ(289675);
                return true;
            case 6:
                value = string.Empty;
                if (itemStack != null) {
                    if (itemStack.itemValue.HasQuality || itemClass.HasParts)
                        value = itemStack.itemValue.Quality > 0 ? itemStack.itemValue.Quality.ToString() : A.US.ZZ(3596);
                    else
                        value = A.US.ZZ(3596);
                }
                return true;
            case 7:
                if (itemStack != null && itemStack.itemValue.MaxUseTimes > 0) {
                    ItemValue itemValue = itemStack.itemValue;
                    // This is the unused fraction of durability: MaxUseTimes 100 and UseTimes 25
                    // give (100-25)/100 = 0.75. The float cast keeps the division from truncating
                    // to 0.
                    float durability = (itemValue.MaxUseTimes - itemValue.UseTimes) / (float)itemValue.MaxUseTimes;
                    value = durability.ToCultureInvariantString();
                } else
                    value = A.US.ZZ(289675);
                return true;
            case 8:
                if (itemStack != null) {
                    Color32 priceColor = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
                    value = string.Format(A.US.ZZ(232820), priceColor.r, priceColor.g, priceColor.b, priceColor.a);
                } else
                    value = A.US.ZZ(264053);
                return true;
            case 9:
                if (itemStack != null) {
                    // Bundle size comes from the block for block items and from the item class
                    // otherwise, and the price is looked up for this SlotIndex.
                    int bundleSize = !itemClass.IsBlock() ? itemClass.EconomicBundleSize : Block.list[itemStack.itemValue.type].EconomicBundleSize;
                    int buyPrice = XUiM_Trader.GetBuyPrice(xui, itemStack.itemValue, bundleSize, null, SlotIndex);
                    value = buyPrice.ToString();
                } else
                    value = string.Empty;
                return true;
            case 10:
                value = A.US.ZZ(264053);
                // A markup indicator appears only for player-owned or rentable vending machines.
                // It picks one string for a positive markup and another for a negative one, and a
                // zero markup keeps the default set above.
                if (itemStack != null && xui.Trader.TraderTileEntity is TileEntityVendingMachine &&
                    (xui.Trader.Trader.TraderInfo.PlayerOwned || xui.Trader.Trader.TraderInfo.Rentable)) {
                    int markupByIndex = xui.Trader.Trader.GetMarkupByIndex(SlotIndex);
                    if (markupByIndex > 0)
                        value = A.US.ZZ(283097);
                    else if (markupByIndex < 0)
                        value = A.US.ZZ(283074);
                }
                return true;
            case 11:
                value = itemStack != null ? TraderInfo.CurrencyItem : string.Empty;
                return true;
            default:
                return false;
        }
    }

    public void Refresh() {
        // This expects itemStack to be set. When the count has reached 0, it empties the slot and
        // asks the trader window to rebuild its item list.
        if (itemStack.count == 0) {
            Item = null;
            itemClass = null;
            TraderWindow.RefreshTraderItems();
        }
        // A selected entry passes itself to the info window again so the info window shows its
        // current state.
        if (Selected)
            InfoWindow.SetItemStack(this);
        isDirty = true;
        RefreshBindings();
    }

    public override void Update(float _dt) {
        base.Update(_dt);
        // This clears a hover whose exit was never received. While isHovered is set but the UI
        // camera hovers a different object, a synthetic exit resets the flag and the grey colour.
        if (!isHovered || !(xui.playerUI.uiCamera.hoveredObject != ViewComponent.UiTransform.gameObject))
            return;
        OnHovered(new OnHoverEventArgs(false));
    }
}
