using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item type. ItemClass.list holds them by id: the items made for blocks under their block's
/// id, the items of items.xml from Block.ItemsStartHere on.
/// </summary>
public class ItemClass
{
    public static ItemClass[] list = new ItemClass[32768];

    private static Dictionary<string, ItemClass> nameToItem = new Dictionary<string, ItemClass>();

    public DynamicProperties Properties = new DynamicProperties();

    public DataItem<int> Stacknumber = new DataItem<int>(1);

    public bool HasQuality;

    /// <summary>The skills used with and for crafting this item; "" for none (they are hashed unchecked).</summary>
    public string ActionSkillGroup = string.Empty;

    public string CraftingSkillGroup = string.Empty;

    /// <summary>The item's actions by index ("Action0".."Action2"); null where it has none.</summary>
    public ItemAction[] Actions = new ItemAction[3];

    public float EconomicValue;

    public int EconomicBundleSize = 1;

    public bool SellableToTrader = true;

    public bool GetQualityFromWeapon;

    public bool HasParts;

    public float Insulation;

    public float WaterProof;

    public DataItem<int> FuelValue;

    public float lightValue;

    public DataItem<string>[] RepairTools;

    public DataItem<int> RepairAmount;

    public List<AttributeBase> Attributes = new List<AttributeBase>();

    /// <summary>Where the item is worn; Count when it is not worn.</summary>
    public XMLData.Item.EnumEquipmentSlot EquipSlot = XMLData.Item.EnumEquipmentSlot.Count;

    public ItemClass.SlotData UmaSlotData = new ItemClass.SlotData();

    public string[] Groups = new string[0];

    /// <summary>The names of the items that can be attached to it.</summary>
    public string[] Attachments = new string[0];

    /// <summary>The kind of vehicle part slot it fills, empty when it is no vehicle part.</summary>
    public string VehicleSlotType = string.Empty;

    /// <summary>The body slots it leaves no room for while worn (lower case).</summary>
    public string[] MutedUISlots = new string[0];

    public string DescriptionKey = string.Empty;

    public string localizedName = string.Empty;

    /// <summary>Where the creative menu lists the item (EnumCreativeMode): empty for always.</summary>
    public string CreativeMode = string.Empty;

    public Color32 CustomIconTint = new Color32(255, 255, 255, 255);

    public MaterialBlock MadeOfMaterial;

    private int id;

    private string name;

    public int Id
    {
        get { return this.id; }
    }

    public void SetId(int _id)
    {
        this.id = _id;
    }

    public void SetName(string _name)
    {
        this.name = _name;
    }

    public string Name
    {
        get { return this.name; }
    }

    /// <summary>The text that describes the item: its name, then its description.</summary>
    public string GetItemInfo()
    {
        string info = Localization.Get(this.name, string.Empty) + "\n";
        if (this.DescriptionKey.Length > 0)
        {
            info += Localization.Get(this.DescriptionKey, string.Empty) + "\n";
        }
        return info;
    }

    public string GetItemName()
    {
        return this.name;
    }

    /// <summary>True when more than one of the item fits in a stack.</summary>
    public bool CanStack()
    {
        return this.Stacknumber.Value > 1;
    }

    public virtual bool IsBlock()
    {
        return false;
    }

    /// <summary>Takes the item's values from its properties and makes it findable by name.</summary>
    public virtual void Init()
    {
        string value;
        if (this.Properties.Values.TryGetValue("Stacknumber", out value))
        {
            this.Stacknumber = new DataItem<int>(int.Parse(value));
        }
        if (this.Properties.Values.TryGetValue("HasQuality", out value))
        {
            this.HasQuality = bool.Parse(value);
        }
        this.Properties.Values.TryGetValue("ActionSkillGroup", out this.ActionSkillGroup);
        this.Properties.Values.TryGetValue("CraftingSkillGroup", out this.CraftingSkillGroup);
        this.ActionSkillGroup = this.ActionSkillGroup ?? string.Empty;
        this.CraftingSkillGroup = this.CraftingSkillGroup ?? string.Empty;
        if (this.Properties.Values.TryGetValue("EconomicValue", out value))
        {
            this.EconomicValue = Utils.ParseFloat(value);
        }
        if (this.Properties.Values.TryGetValue("EconomicBundleSize", out value))
        {
            this.EconomicBundleSize = int.Parse(value);
        }
        if (this.Properties.Values.TryGetValue("EquipSlot", out value))
        {
            this.EquipSlot = (XMLData.Item.EnumEquipmentSlot)Enum.Parse(typeof(XMLData.Item.EnumEquipmentSlot), value, true);
        }
        if (this.Properties.Values.TryGetValue("EquipmentLayer", out value))
        {
            this.UmaSlotData.EquipmentLayer = int.Parse(value);
        }
        if (this.Properties.Values.TryGetValue("FuelValue", out value))
        {
            this.FuelValue = new DataItem<int>(int.Parse(value));
        }
        if (this.Properties.Values.TryGetValue("Insulation", out value))
        {
            this.Insulation = Utils.ParseFloat(value);
        }
        if (this.Properties.Values.TryGetValue("Material", out value))
        {
            this.MadeOfMaterial = MaterialBlock.fromString(value);
        }
        if (this.Properties.Values.TryGetValue("Group", out value))
        {
            this.Groups = value.Split(',');
        }
        this.Properties.Values.TryGetValue("CreativeMode", out this.CreativeMode);
        this.CreativeMode = this.CreativeMode ?? string.Empty;
        if (this.Properties.Values.TryGetValue("Attachments", out value))
        {
            this.Attachments = value.Split(',');
        }
        if (this.Properties.Values.TryGetValue("VehicleSlotType", out value))
        {
            this.VehicleSlotType = value;
        }
        if (this.Properties.Values.TryGetValue("MutedUISlots", out value))
        {
            this.MutedUISlots = value.ToLower().Split(',');
        }
        this.Properties.Values.TryGetValue("DescriptionKey", out this.DescriptionKey);
        this.DescriptionKey = this.DescriptionKey ?? string.Empty;
        this.localizedName = Localization.Get(this.name, string.Empty);
        foreach (KeyValuePair<string, string> property in this.Properties.Values)
        {
            if (property.Key.StartsWith("Attribute"))
            {
                AttributeBase attribute = (AttributeBase)Activator.CreateInstance(Type.GetType(property.Key));
                attribute.Name = property.Key.Substring("Attribute".Length);
                string[] range = property.Value.Split(',');
                attribute.MinValue = Utils.ParseFloat(range[0]);
                attribute.MaxValue = Utils.ParseFloat(range[range.Length - 1]);
                this.Attributes.Add(attribute);
            }
        }
        for (int i = 0; i < this.Actions.Length; i++)
        {
            if (this.Properties.Values.TryGetValue("Action" + i, out value))
            {
                this.Actions[i] = (ItemAction)Activator.CreateInstance(Type.GetType("ItemAction" + value));
                this.Actions[i].ReadFrom(this.Properties, "Action" + i + ".");
            }
        }
        ItemClass.nameToItem[this.name] = this;
    }

    /// <summary>The metadata a new item of the class starts with: none (no ammunition loaded).</summary>
    public int GetInitialMetadata(ItemValue _itemValue)
    {
        return 0;
    }

    public string GetLocalizedItemName()
    {
        return this.localizedName;
    }

    public string GetItemDescriptionKey()
    {
        return this.DescriptionKey;
    }

    /// <summary>How many seconds the item burns in a fire (its FuelValue property); 0 for what does not burn.</summary>
    public static int GetFuelValue(ItemValue _itemValue)
    {
        ItemClass itemClass = ItemClass.GetForId(_itemValue.type);
        return itemClass != null && itemClass.FuelValue != null ? itemClass.FuelValue.Value : 0;
    }

    public string GetIconName()
    {
        return this.name;
    }

    public Color32 GetIconTint()
    {
        return this.CustomIconTint;
    }

    /// <summary>The layer of its body slot an item is worn on.</summary>
    public class SlotData
    {
        public int EquipmentLayer;
    }

    /// <summary>The item with this id, or null.</summary>
    public static ItemClass GetForId(int _id)
    {
        return _id >= 0 && _id < ItemClass.list.Length ? ItemClass.list[_id] : null;
    }

    /// <summary>The item with this name, or null.</summary>
    public static ItemClass GetItemClass(string _itemName, bool _caseInsensitive = false)
    {
        ItemClass itemClass;
        ItemClass.nameToItem.TryGetValue(_itemName, out itemClass);
        return itemClass;
    }

    /// <summary>A new value of the named item, or an empty one when no item has that name.</summary>
    public static ItemValue GetItem(string _itemName, bool _caseInsensitive = false)
    {
        ItemClass itemClass = ItemClass.GetItemClass(_itemName, _caseInsensitive);
        return itemClass != null ? new ItemValue(itemClass.Id) : ItemValue.None.Clone();
    }
}
