 using System;
 using System.Linq;
 using System.Collections.Generic;

 public static class DictionaryExtension {

   /// <summary>
   /// The predicate sees only values, so every key whose value matches is removed.
   /// </summary>
   public static void RemoveAll<TKey, TValue>(this Dictionary<TKey, TValue> dic, Func<TValue, bool> predicate)
   {
     //to avoid loop dependancy problems, we extract the keys to remove in first time
     //then we remove them in a second pass.
     var keysToRemove = dic.Keys.Where((key) => predicate(dic[key])).ToList();
     foreach (var key in keysToRemove)
     {
         dic.Remove(key);
     }
   }
 }
