/*
 * Interleaves two lists or arrays element by element and can append the unmatched tail of the
 * longer one. The overloads without the flag always append it.
 */
using System.Collections.Generic;
using System.Linq;


namespace AlreTor.BLL.Utilities
{
    public static class EnumerableUtils
    {
        public static List<T> Zip<T>(List<T> collection1, List<T> collection2)
        {
            return Zip(collection1, collection2, true);
        }

        public static T[] Zip<T>(T[] collection1, T[] collection2)
        {
            return Zip(collection1.ToList(), collection2.ToList()).ToArray();
        }

        /** 
			*  Lister med forskellige størrelser kunne give overflødige elementer sidst
			*/
        public static T[] Zip<T>(T[] collection1, T[] collection2, bool includeLeftovers)
        {
            return Zip(collection1.ToList(), collection2.ToList(), includeLeftovers).ToArray();
        }

        public static List<T> Zip<T>(List<T> collection1, List<T> collection2, bool includeLeftovers)
        {
            // Enumerable.Zip stops at the shorter list, so [1, 2, 3] and [7, 8] give 1, 7, 2, 8.
            // With leftovers included, the 3 is appended after them.
            var resultlist = collection1.Zip(collection2, (a, b) => new[] { a, b }).SelectMany(x => x).ToList();

            if (includeLeftovers)
            {
                var collectionCount1 = collection1.Count;
                var collectionCount2 = collection2.Count;

                if (collectionCount1 > collectionCount2)
                {
                    var diff = collectionCount1 - collectionCount2;

                    // GetRange takes the last diff elements, which are exactly those past the
                    // shorter list's length. Equal lengths add nothing.
                    resultlist.AddRange(collection1.GetRange(collection1.Count - diff, diff));
                }
                else if (collectionCount2 > collectionCount1)
                {
                    var diff = collectionCount2 - collectionCount1;
                    resultlist.AddRange(collection2.GetRange(collection2.Count - diff, diff));
                }
            }

            return resultlist;
        }
    }
}
