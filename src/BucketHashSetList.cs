/*
 * Keeps values sorted into numbered HashSet buckets plus a flattened list and a combined set. Add
 * and Clone touch only the buckets, so RecalcHashSetList must run before list or hashSet reflect
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class BucketHashSetList<T>
{
  public HashSet<T> hashSet = new HashSet<T>();
  public List<T> list = new List<T>();
  public List<HashSet<T>> buckets = new List<HashSet<T>>();

  public BucketHashSetList(int _noBuckets)
  {
    for (int i = 0; i < _noBuckets; i++)
      buckets.Add(new HashSet<T>());
  }

  public void Add(int _bucketIdx, T _value)
  {
    buckets[_bucketIdx].Add(_value);
  }

  public void Add(int _bucketIdx, HashSet<T> _otherBucket)
  {
    buckets[_bucketIdx].UnionWith(_otherBucket);
  }

  /// <summary>
  /// Expects the value to sit in some bucket, since GetBucketIdx gives -1 otherwise and buckets[-1]
  /// throws.
  /// </summary>
  public void Remove(T _value)
  {
    list.Remove(_value);
    hashSet.Remove(_value);
    buckets[GetBucketIdx(_value)].Remove(_value);
  }

  public int GetBucketIdx(T _value)
  {
    for (int i=0; i<buckets.Count; i++)
    {
      if (buckets[i].Contains(_value))
        return i;
    }
    return -1;
  }

  public void Clear()
  {
    for (int i=0; i<buckets.Count; i++)
      buckets[i].Clear();
    list.Clear();
    hashSet.Clear();
  }

  public void RecalcHashSetList()
  {
    list.Clear();
    hashSet.Clear();
    for (int i=0; i<buckets.Count; i++)
    {
      hashSet.UnionWith(buckets[i]);
      // A value held in two buckets appears twice in list but only once in hashSet.
      list.AddRange(buckets[i]);
    }
  }

  public BucketHashSetList<T> Clone()
  {
    BucketHashSetList<T> clone = new BucketHashSetList<T>(buckets.Count);
    for (int i=0; i<buckets.Count; i++)
      clone.buckets[i].UnionWith(buckets[i]);

    return clone;
  }
}
