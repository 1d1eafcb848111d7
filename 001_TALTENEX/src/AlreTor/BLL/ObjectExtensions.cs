using System;
using System.Globalization;

namespace AlreTor.BLL
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// The value of the named public property, converted to T where it is of another type
        /// (a number read as string gives its invariant text). A missing property or a null value
        /// gives default(T).
        /// </summary>
        public static T GetPropertyValue<T>(this object obj, string propertyName)
        {
            var value = obj?.GetType().GetProperty(propertyName)?.GetValue(obj);
            if (value == null)
                return default;
            if (value is T typed)
                return typed;
            return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
