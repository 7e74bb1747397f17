/// <summary>An entry of a context menu that attaches the item it stands for to the held item.</summary>
public class NGUIContextMenuItemAttach : NGUIContextMenuItem
{
}
