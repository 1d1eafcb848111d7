using System;
using System.Collections.Generic;
using API = Android.Runtime;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// Extensions for Java-Style Lists
    /// </summary>
    public static class JavaListExtensions
    {
        /// <summary>
        /// Converts JavaList to Generic Dotnet-List (List of type T)
        /// </summary>
        /// <typeparam name="T">Generic List Type</typeparam>
        /// <param name="l">Java List that should be converted into a Dotnet List</param>
        /// <returns>Dotnet List containing the same elements as JL</returns>
        public static List<T> ToList<T>(this API.JavaList<T> l)
        {
            // The elements are copied into a new List, so later changes to the Java list do not
            // show up in the result.
            return new List<T>(l);
        }

        /// <summary>
        /// Checks if the has Elements or not
        /// </summary>
        public static bool Any<T>(this API.JavaList<T> jl)
        {
            // True when the list holds at least one element.
            return jl.Count > 0;
        }

        /// <summary>
        /// Moves one element in place and returns the same list, or null if any index is out of
        /// range.
        /// </summary>
        public static API.JavaList<T> MoveItem<T>(this API.JavaList<T> list, int sourceIndex, int destinationIndex)
        {
            try
            {
                T item = list[sourceIndex];
                int srcIdx = sourceIndex;
                int dstIdx = destinationIndex;
                
                // Moving up: inserting first shifts the original one place right, so its removal
                // index grows by one. Example: source 3, destination 1 inserts at 1, then removes
                // at 4.
                if (destinationIndex < sourceIndex)
                {
                    srcIdx++;
                }
                else
                {
                    // Moving down: inserting after the target slot and then removing the original
                    // lands the item at the destination. Example: source 1, destination 3 inserts
                    // at 4, then removes at 1, leaving the item at 3.
                    dstIdx++;
                }

                // insert item in new location
                list.Insert(dstIdx, item);

                // remove item from original location
                list.RemoveAt(srcIdx);

                return list;
            }
            catch (Exception)
            {
                // Any failure, such as a bad index, returns null rather than the list, so callers
                // must check for null.
                return default(API.JavaList<T>);
            }
        }
    }
}
