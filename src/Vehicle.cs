using System.Collections.Generic;

/// <summary>A vehicle and its parts, each in a slot by its tag.</summary>
public class Vehicle
{
    private readonly List<VehiclePart> parts = new List<VehiclePart>();

    public List<VehiclePart> GetParts()
    {
        return this.parts;
    }

    /// <summary>The part in the slot of the tag takes the item.</summary>
    public void SetPartInSlot(string _tag, ItemValue _itemValue)
    {
        VehiclePart part = this.parts.Find(_p => _p.GetTag() == _tag);
        if (part != null)
        {
            part.SetItemValue(_itemValue.Clone());
        }
    }
}
