using System.Collections.Generic;
using API = Android.Runtime;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// Extensions for Dotnet Style Lists
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Converts Generic Dotnet-List (List of type T) to JavaList
        /// </summary>
        /// <param name="l">Dotnet List that should be converted into a JavaList</param>
        /// <returns>Java List containing the same elements as l</returns>
        public static API.JavaList<T> ToJavaList<T>(this List<T> l)
        {
            // The elements are copied into a new JavaList.
            return new API.JavaList<T>(l);
        }

    }
}
