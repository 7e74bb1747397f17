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

    public bool Remove(TKey _key)
    {
        return this.dict.Remove(_key);
    }

    private readonly List<TKey> marked = new List<TKey>();

    /// <summary>The key is to be removed later, when it is safe to change the dictionary.</summary>
    public void MarkToRemove(TKey _key)
    {
        this.marked.Add(_key);
    }

    /// <summary>Hands each marked key to _remove (which removes it) and forgets the marks.</summary>
    public void RemoveAllMarked(System.Action<TKey> _remove)
    {
        foreach (TKey key in this.marked.ToArray())
        {
            _remove(key);
        }
        this.marked.Clear();
    }
}
