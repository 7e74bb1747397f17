/// <summary>
/// A value read from a config file, kept in a box so that the classes that share it see one value.
/// </summary>
public class DataItem<T>
{
    public T Value;

    public DataItem(T _value)
    {
        this.Value = _value;
    }
}
