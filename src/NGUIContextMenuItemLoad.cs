/// <summary>An entry of a context menu that loads the magazine item it stands for.</summary>
public class NGUIContextMenuItemLoad : NGUIContextMenuItem
{
}
