// Stand-in for UniLinq (a LINQ library for the engine's runtime): it hands each call on to System.Linq.
using System;
using System.Collections.Generic;

namespace UniLinq
{
    public static class Enumerable
    {
        public static List<T> ToList<T>(this IEnumerable<T> _source)
        {
            return System.Linq.Enumerable.ToList(_source);
        }

        public static IEnumerable<T> Where<T>(this IEnumerable<T> _source, Func<T, bool> _predicate)
        {
            return System.Linq.Enumerable.Where(_source, _predicate);
        }

        public static IEnumerable<R> Select<T, R>(this IEnumerable<T> _source, Func<T, R> _selector)
        {
            return System.Linq.Enumerable.Select(_source, _selector);
        }

        public static System.Linq.IOrderedEnumerable<T> OrderBy<T, K>(this IEnumerable<T> _source, Func<T, K> _key)
        {
            return System.Linq.Enumerable.OrderBy(_source, _key);
        }

        public static System.Linq.IOrderedEnumerable<T> ThenByDescending<T, K>(this System.Linq.IOrderedEnumerable<T> _source, Func<T, K> _key)
        {
            return System.Linq.Enumerable.ThenByDescending(_source, _key);
        }

        /// <summary>
        /// UniLinq's OrderByDescending returns an ordered sequence, but this stub types the result
        /// as IEnumerable, so ThenByDescending cannot follow it here.
        /// </summary>
        public static IEnumerable<T> OrderByDescending<T, TKey>(this IEnumerable<T> _source, Func<T, TKey> _keySelector)
        {
            return System.Linq.Enumerable.OrderByDescending(_source, _keySelector);
        }

        public static bool All<T>(this IEnumerable<T> _source, Func<T, bool> _predicate)
        {
            return System.Linq.Enumerable.All(_source, _predicate);
        }
    }
}
