using System;
using System.Collections.Generic;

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
        ItemClass.nameToItem[this.name] = this;
    }

    /// <summary>How many seconds the item burns in a fire (its FuelValue property); 0 for what does not burn.</summary>
    public static int GetFuelValue(ItemValue _itemValue)
    {
        ItemClass itemClass = ItemClass.GetForId(_itemValue.type);
        return itemClass != null && itemClass.Properties.Contains("FuelValue") ? (int)itemClass.Properties.GetFloat("FuelValue") : 0;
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
        if (ItemClass.nameToItem.TryGetValue(_itemName, out itemClass) || !_caseInsensitive)
        {
            return itemClass;
        }
        foreach (KeyValuePair<string, ItemClass> pair in ItemClass.nameToItem)
        {
            if (string.Equals(pair.Key, _itemName, StringComparison.OrdinalIgnoreCase))
            {
                return pair.Value;
            }
        }
        return null;
    }

    /// <summary>A new value of the named item, or an empty one when no item has that name.</summary>
    public static ItemValue GetItem(string _itemName, bool _caseInsensitive = false)
    {
        ItemClass itemClass = ItemClass.GetItemClass(_itemName, _caseInsensitive);
        return itemClass != null ? new ItemValue(itemClass.Id) : ItemValue.None.Clone();
    }
}
