/// <summary>
/// Shows the selected index as an EquipmentLayers name when opened and on each back or forward
/// press. BackPressed wraps an index below zero to 3 and ForwardPressed wraps one above 3 to 0,
/// then each updates the text and raises OnSelectedLayerChanged with the index; opening raises no
/// event.
/// </summary>
public class XUiC_LayerSelector : XUiC_Selector
{
    public event XUiEvent_SelectedLayerChanged OnSelectedLayerChanged;

    public override void OnOpen()
    {
        base.OnOpen();
        this.currentValue.Text = ((EquipmentLayers)this.selectedIndex).ToString();
    }

    public override void BackPressed()
    {
        if (selectedIndex < 0)
        {
            this.selectedIndex = 3;
        }

        this.currentValue.Text = ((EquipmentLayers)this.selectedIndex).ToString();

        if (this.OnSelectedLayerChanged != null)
        {
            this.OnSelectedLayerChanged(this.selectedIndex);
        }
    }

    public override void ForwardPressed()
    {
        if (this.selectedIndex > 3)
        {
            selectedIndex = 0;
        }

        this.currentValue.Text = ((EquipmentLayers)this.selectedIndex).ToString();

        if (this.OnSelectedLayerChanged != null)
        {
            this.OnSelectedLayerChanged(this.selectedIndex);
        }
    }
}
