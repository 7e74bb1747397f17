using System.Collections.Generic;

/// <summary>
/// A dictionary that also keeps its values in the order they were added.
/// </summary>
public class DictionaryList<TKey, TValue>
{
    public readonly Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();
    public readonly List<TValue> list = new List<TValue>();

    public int Count
    {
        get { return this.list.Count; }
    }

    public void Add(TKey _key, TValue _value)
    {
        this.dict.Add(_key, _value);
        this.list.Add(_value);
    }

    public bool Remove(TKey _key)
    {
        TValue value;
        if (!this.dict.TryGetValue(_key, out value))
        {
            return false;
        }
        this.dict.Remove(_key);
        this.list.Remove(value);
        return true;
    }
}
