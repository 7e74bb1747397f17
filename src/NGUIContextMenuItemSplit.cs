/// <summary>An entry of a context menu that splits the stack by the count entered.</summary>
public class NGUIContextMenuItemSplit : NGUIContextMenuItem
{
}
