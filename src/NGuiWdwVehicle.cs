using UnityEngine;

/// <summary>The vehicle window: the vehicle's parts, each in a status entry.</summary>
public class NGuiWdwVehicle : MonoBehaviour
{
    public Vehicle vehicle;

    public Vehicle GetVehicle()
    {
        return this.vehicle;
    }

    /// <summary>Each status entry shows the vehicle's part of its index, with the part's item name.</summary>
    public void Initialize()
    {
        NGuiVehiclePartStatusEntry[] entries = this.GetComponentsInChildren<NGuiVehiclePartStatusEntry>(true);
        for (int i = 0; i < entries.Length; i++)
        {
            VehiclePart part = this.vehicle != null && i < this.vehicle.GetParts().Count ? this.vehicle.GetParts()[i] : null;
            entries[i].part = part;
            entries[i].vehicleWdw = this;
            if (entries[i].lblPartName != null)
            {
                ItemClass itemClass = part == null ? null : ItemClass.GetForId(part.GetItemValue().type);
                entries[i].lblPartName.text = itemClass == null || part.GetItemValue().type == 0 ? string.Empty : itemClass.GetItemName();
            }
        }
    }
}
