using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTor.BLL
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Any exception, including one from a null array, is reported as false and not thrown.
        /// </summary>
        public static Boolean Exists<T>(this T[] arr, Predicate<T> match)
        {
            try
            {
                return arr.ToList().Exists(match);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// <para>Push an element to the end of the Array, similar to the Javascript Push.</para>
        /// </summary>
        /// <param name="array">Target Array to Push to.</param>
        /// <param name="element">Element to Push to the end of the Array.</param>
        /// <returns>New length of the Array.</returns>
        [Obsolete("Method not really working yet... :-/")]
        public static Int32 Push<T>(this T[] array, T element)
        {
            return Push(array, new T[] { element });
        }

        /// <summary>
        /// <para>Push an Array of elements to the end of the Array, similar to the Javascript Push.</para>
        /// </summary>
        /// <param name="array">Target Array to Push to.</param>
        /// <param name="elements">Array of Elements to Push to the end of the Array.</param>
        /// <returns>New length of the Array.</returns>
        [Obsolete("Method not really working yet... :-/")]
        public static Int32 Push<T>(this T[] array, T[] elements)
        {
            // A null array counts as empty, so pushing onto null gives the count of the pushed
            // elements. Any exception, such as a null elements array, gives -1.
            try
            {
                if (array == null)
                {
                    array = new T[] { };
                }

                List<T> list = array.ToList();

                foreach (T element in elements)
                {
                    list.Add(element);
                }

                array = list.ToArray();
                return array.Length;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// <para>Pop an element from the end of the Array, similar to the Javascript Pop.</para>
        /// </summary>
        /// <param name="array">Target Array to Pop from.</param>
        /// <returns>Popped Element.</returns>
        [Obsolete("Method not really working yet... :-/")]
        public static T Pop<T>(this T[] array)
        {
            try
            {
                if (array == null || array.Length == 0)
                {
                    return default(T);
                }

                // The returned element is always the one at the last index. An empty or null array
                // gives default(T).
                Int32 lastIndex = array.Length - 1;
                T popped = array[lastIndex];

                List<T> list = array.ToList();
                list.Remove(popped);

                array = list.ToArray();
                return popped;
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// <para>Remove an element from the Array.</para>
        /// </summary>
        /// <param name="array">Target Array to Remove from.</param>
        /// <returns>The amount of items in the Array after the removal.</returns>
        [Obsolete("Method not really working yet... :-/")]
        public static Int32 Remove<T>(this T[] array, T element)
        {
            try
            {
                // -1 means the array is null, the element is not in it, or the removal threw.
                // Otherwise the count after removing one matching element is returned.
                if (array == null || !array.Contains(element))
                {
                    return -1;
                }
                else
                {
                    List<T> list = array.ToList();
                    list.Remove(element);
                    array = list.ToArray();
                    return array.Length;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// <para>Shift an element from the beginning of the Array, similar to the Javascript shift.</para>
        /// </summary>
        /// <param name="array">Target Array to Shift from.</param>
        /// <returns>Shifted Element.</returns>
        [Obsolete("Method not really working yet... :-/")]
        public static T Shift<T>(this T[] array)
        {
            try
            {
                // An empty or null array gives default(T), so a default-valued first element
                // cannot be told apart from an empty array.
                if (array == null || array.Length == 0)
                {
                    return default(T);
                }

                T shifted = array[0];

                List<T> list = array.ToList();
                list.Remove(shifted);

                array = list.ToArray();
                return shifted;
            }
            catch
            {
                return default(T);
            }
        }

        /// <summary>
        /// <para>Unshift an element in the beginning of the Array, similar to the Javascript unshift.</para>
        /// </summary>
        /// <param name="array">Target Array to Unshift to.</param>
        /// <param name="element">Element to Unshift in the beginning of the Array.</param>
        /// <returns>New length of the Array.</returns>
        [Obsolete("Method not really working yet... :-/")]
        public static Int32 Unshift<T>(this T[] array, T element)
        {
            return Unshift(array, new T[] { element });
        }

        /// <summary>
        /// <para>Unshift an Array of elements in the beginning of the Array, similar to the Javascript unshift.</para>
        /// </summary>
        /// <param name="array">Target Array to Unshift to.</param>
        /// <param name="elements">Array of Elements to Unshift in the beginning of the Array.</param>
        /// <returns>New length of the Array.</returns>
        [Obsolete("Method not really working yet... :-/")]
        public static Int32 Unshift<T>(this T[] array, T[] elements)
        {
            try
            {
                // A null array counts as empty, so only the new elements are counted.
                if (array == null)
                {
                    array = new T[] { };
                }

                // The new elements go first, in their own order. For example, unshifting [1, 2]
                // onto [3] gives [1, 2, 3] and returns 3.
                List<T> list = new List<T>();
                list.AddRange(elements);
                list.AddRange(array);
                array = list.ToArray();
                return array.Length;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Reads the array as key, value, key, value. Each even index is paired with the item after
        /// it. For example, ["a", "1", "b"] gives one tuple ("a", "1"), and the unpaired trailing
        /// key is dropped. A null or empty array gives an empty list.
        /// </summary>
        public static List<Tuple<string, string>> ToKvpTuples(this string[] arr)
        {
            List<Tuple<string, string>> endResult = new List<Tuple<string, string>>();

            if (arr.NotNullAndAny())
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (!i.IsOdd() && i + 1 < arr.Length)
                    {
                        endResult.Add(Tuple.Create(arr[i], arr[i + 1]));
                    }
                }
            }

            return endResult;
        }
    }


}
