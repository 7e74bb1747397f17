using System.Collections.Generic;

/// <summary>
/// A dictionary whose indexer gives default (null) for a key it does not hold instead of throwing.
/// </summary>
public class DictionarySave<TKey, TValue>
{
    private Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();

    public TValue this[TKey _key]
    {
        get
        {
            TValue value;
            this.dict.TryGetValue(_key, out value);
            return value;
        }
        set
        {
            this.dict[_key] = value;
        }
    }

    public Dictionary<TKey, TValue>.KeyCollection Keys
    {
        get { return this.dict.Keys; }
    }

    public bool ContainsKey(TKey _key)
    {
        return this.dict.ContainsKey(_key);
    }

    public void Clear()
    {
        this.dict.Clear();
    }
}
