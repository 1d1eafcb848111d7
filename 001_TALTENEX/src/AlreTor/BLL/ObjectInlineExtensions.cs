using System;
using System.Globalization;
using Newtonsoft.Json;

namespace AlreTor.BLL
{
    public static class ObjectInlineExtensions
    {
        /// <summary>
        /// Runs block on obj and gives obj back (Kotlin's also), for setting up an object inside an
        /// expression.
        /// </summary>
        public static T Also<T>(this T obj, Action<T> block)
        {
            block(obj);
            return obj;
        }

        /// <summary>True where obj is not null.</summary>
        public static bool ExistsAndIsNonNull(this object obj) => obj != null;

        /// <summary>True where obj's own type is T (a subclass of T gives false).</summary>
        public static bool IsDirectInstanceOfType<T>(this object obj) => obj != null && obj.GetType() == typeof(T);

        /// <summary>
        /// Sets the named public property of obj to value, converted to the property's type where it
        /// is of another type. A missing or read-only property is left alone.
        /// </summary>
        public static void SetInstancePropertyValue(this object obj, string propertyName, object value)
        {
            var property = obj?.GetType().GetProperty(propertyName);
            if (property == null || !property.CanWrite)
                return;
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (value != null && !type.IsInstanceOfType(value))
                value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            property.SetValue(obj, value);
        }

        /// <summary>The object as JSON on one line, with no whitespace.</summary>
        public static string ToJsonMinified(this object obj) => JsonConvert.SerializeObject(obj, Formatting.None);

        /// <summary>True where obj is not null.</summary>
        public static bool IsNotNull(this object obj) => obj != null;

        /// <summary>obj as a T, or default where it is not one (a cast that does not throw).</summary>
        public static T As<T>(this object obj) => obj is T value ? value : default;
    }
}
