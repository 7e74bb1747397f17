/// <summary>An entry of a context menu that shows a text.</summary>
public class NGUIContextMenuItemText : NGUIContextMenuItem
{
}
