/// <summary>An entry of a context menu that takes a count the player enters.</summary>
public class NGUIContextMenuItemCountInput : NGUIContextMenuItem
{
}
