/*
 * Represents one slot in a buff's cure/cause grid. Setting ItemStack resolves the item class, sets
 * the tooltip and marks the slot dirty, and Update then refreshes the icon, amount, label and
 * title bindings once. IsCure chooses between the cure and cause title text, and all four text
 * formats can be replaced through attributes.
 */
using System;

public class XUiC_BuffItemEntry : XUiController
{
    /// <summary>
    /// These are defaults for the four texts; ParseAttribute replaces them from cure_title,
    /// cause_title, amount_format and cost_color_not_enough.
    /// </summary>
    private string cure_titleTextFormat = "$ITEM_BUFFCURE";
    private string cause_titleTextFormat = "$ITEM_BUFFCAUSES";
    private string amountTextFormat = "{0}";
    private string costColorNotEnough = "{0}";
    private ItemStack itemStack;
    private ItemClass itemClass;
    private bool isCure;

    private XUiC_BuffInfoWindow infoWindow;

    public bool IsCure
    {
        get
        {
            return this.isCure;
        }
        set
        {
            this.isCure = value;
        }
    }


    public ItemStack ItemStack
    {
        get
        {
            return this.itemStack;
        }
        set
        {
            this.itemStack = value;
            this.itemClass = ItemClass.GetForId(this.itemStack.itemValue.type);
            this.IsDirty = true;
            // The tooltip is blanked for an empty item value; otherwise it shows the class's
            // localized name.
            this.ViewComponent.ToolTip = (!this.itemStack.itemValue.IsEmpty() ? this.itemClass.localizedName : string.Empty);
        }
    }

    public XUiC_BuffInfoWindow InfoWindow
    {
        get
        {
            return this.infoWindow;
        }
        set
        {
            this.infoWindow = value;
        }
    }

    public override bool GetBindingValue(ref string value, BindingItem binding)
    {
        // All bindings yield empty strings until an ItemStack has been assigned and resolved to a
        // class.
        bool flag = this.itemClass != null;

        string fieldName = binding.FieldName;
        if (fieldName != null)
        {
            switch (fieldName)
            {
                case "icon":
                    value = ((!flag) ? string.Empty : this.itemClass.GetIconName());
                    return true;
                case "amount":
                    // A count of 0 or less uses the not-enough format instead of the normal one.
                    // Both formats receive the count as argument {0}; for example, a missing cure
                    // with count 0 formats costColorNotEnough with 0.
                    value = ((!flag) ? string.Empty : string.Format((this.itemStack.count <= 0) ? this.costColorNotEnough : this.amountTextFormat, this.itemStack.count));
                    return true;
                case "label":
                    value = ((!flag) ? string.Empty : this.itemClass.localizedName.ToUpper());
                    return true;
                case "cure":
                    // The title is the cure text when IsCure is set, and the cause text otherwise.
                    value = ((!flag) ? string.Empty : ((!this.IsCure) ? this.cause_titleTextFormat : this.cure_titleTextFormat));
                    return true;
            }
        }
        return false;
    }

    public override bool ParseAttribute(string name, string value, XUiController _parent)
    {
        // Base attributes take precedence; only names the base did not handle are checked here.
        bool flag = base.ParseAttribute(name, value, _parent);
        if (!flag)
        {
            string text = name;
            if (text != null)
            {
                switch (text)
                {
                    case "cure_title":
                        this.cure_titleTextFormat = value;
                        return true;
                    case "cause_title":
                        this.cause_titleTextFormat = value;
                        return true;
                    case "amount_format":
                        this.amountTextFormat = value;
                        return true;
                    case "cost_color_not_enough":
                        this.costColorNotEnough = value;
                        return true;
                }
            }
            return false;
        }
        return true;
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Update(float _dt)
    {
        if (this.IsDirty)
        {
            // The refresh happens once per change, because clearing IsDirty afterwards stops it
            // from repeating every frame.
            this.RefreshBindings(true);
            this.IsDirty = false;
        }
        base.Update(_dt);
    }
}
