using UnityEngine;

/// <summary>A part slot of a vehicle: its tag, the kind of part it takes, the item in it (type 0 when empty) and its mesh.</summary>
public class VehiclePart
{
    private readonly string tag;

    private readonly string slotType;

    private ItemValue itemValue = ItemValue.None.Clone();

    public GameObject mesh;

    public VehiclePart(string _tag, string _slotType)
    {
        this.tag = _tag;
        this.slotType = _slotType;
    }

    public string GetTag()
    {
        return this.tag;
    }

    public string GetSlotType()
    {
        return this.slotType;
    }

    public ItemValue GetItemValue()
    {
        return this.itemValue;
    }

    public void SetItemValue(ItemValue _itemValue)
    {
        this.itemValue = _itemValue;
    }

    public GameObject GetMesh()
    {
        return this.mesh;
    }
}
