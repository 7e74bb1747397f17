/// <summary>A window that shows the details of what is selected; Deselect clears it.</summary>
public class XUiC_InfoWindow : XUiController
{
	public virtual void Deselect()
	{
	}
}
