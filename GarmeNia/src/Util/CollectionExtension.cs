using System;
using System.Collections.Generic;
namespace GarmeNia.Util
{
    public static class CollectionExtension
    {
		/// <summary>
		/// Returns true when both lists hold the same items the same number of times in any order,
		/// using T's default equality; for example {1,2,2} and {2,1,2} match, {1,1,2} and {1,2,2}
		/// do not. Dictionary keys cannot be null, so a null item throws.
		/// </summary>
		public static bool UnorderedEqual<T>(this IList<T> a, IList<T> b)
        {
			// 1. Get the obvious size-check out the way
			int count = a.Count;
			if (count != b.Count) 
			{
				return false;
			}

			// Counts how often each item appears in a.
			Dictionary<T,int> elementCounts = new Dictionary<T,int>();
			foreach (T item in a) 
			{
				int currentCount;
				if (elementCounts.TryGetValue (item, out currentCount)) 
				{
					elementCounts [item] = currentCount + 1;
				} 
				else 
				{
					elementCounts.Add (item, 1);
				}
			}

			// Now subtract the counts from the second collection
			foreach (T item in b) 
			{
				int currentCount;
				if (elementCounts.TryGetValue (item, out currentCount)) 
				{
					// A count already at zero means b holds this item more times than a.
					if (currentCount == 0)
					{
						// In the first collection, this element occurred fewer times
						return false;
					}

					elementCounts[item] = currentCount - 1;
				} 
				else 
				{
					// Element is in second collection but not first
					return false;
				}
			}
			// We know the collections are the same size, so we know that
			// every element in the first collection is also in the second,
			// and the number of times it occurs in each is the same. But
			// the same will be true for every element with a count of 0, so
			// we just need to check that we haven't got any non-zero items.
			foreach (int counter in elementCounts.Values) 
			{
				if (counter != 0)
				{
					return false;
				}
			}
			return true;
        }

    }
}
