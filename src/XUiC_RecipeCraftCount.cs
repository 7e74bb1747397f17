/// <summary>How many times to craft the selected recipe.</summary>
public class XUiC_RecipeCraftCount : XUiC_Counter
{
}
