// Small replacement for UniLinq (Unity's AOT-safe LINQ, a stand-in): the calls that src/ makes,
// forwarded to System.Linq.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UniLinq
{
	/// <summary>
	/// Unlike System.Linq's IOrderedEnumerable, this one declares no CreateOrderedEnumerable, so no
	/// ThenBy can follow an OrderBy made here.
	/// </summary>
	public interface IOrderedEnumerable<TElement> : IEnumerable<TElement>
	{
	}

	public static class Enumerable
	{
		class Ordered<T> : IOrderedEnumerable<T>
		{
			public IEnumerable<T> source;
			public IEnumerator<T> GetEnumerator() { return source.GetEnumerator(); }
			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		public static IOrderedEnumerable<TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			return new Ordered<TSource> { source = System.Linq.Enumerable.OrderBy(source, keySelector) };
		}

		public static IOrderedEnumerable<TSource> OrderByDescending<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			return new Ordered<TSource> { source = System.Linq.Enumerable.OrderByDescending(source, keySelector) };
		}

		public static Dictionary<TKey, TElement> ToDictionary<TSource, TKey, TElement>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector)
		{
			return System.Linq.Enumerable.ToDictionary(source, keySelector, elementSelector);
		}

		public static TSource First<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
		{
			return System.Linq.Enumerable.First(source, predicate);
		}
	}
}
