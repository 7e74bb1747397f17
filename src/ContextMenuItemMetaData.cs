/// <summary>The value an entry of a context menu stands for (an item, a count), and whether it can be chosen.</summary>
public class ContextMenuItemMetaData
{
    public object metaData1;

    public bool isEnabled;

    public ContextMenuItemMetaData(object _metaData1, bool _isEnabled = true)
    {
        this.metaData1 = _metaData1;
        this.isEnabled = _isEnabled;
    }
}
