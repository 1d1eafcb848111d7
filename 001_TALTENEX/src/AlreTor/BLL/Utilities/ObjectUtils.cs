using System;
using System.Collections.Generic;

namespace AlreTor.BLL.Utilities
{
    public static class ObjectUtils
    {
        /// <summary>
        /// count new T for screens to show without data (dev builds, dummy lists). The n-th object
        /// (from 1) has each settable text property set to "Name n", each number property to n and
        /// each date property to today plus n days; everything else keeps its default.
        /// </summary>
        public static List<T> GetDummyObjects<T>(int count) where T : new()
        {
            var list = new List<T>();
            for (int n = 1; n <= count; n++)
            {
                var obj = new T();
                foreach (var property in typeof(T).GetProperties())
                {
                    if (!property.CanWrite || property.GetIndexParameters().Length > 0)
                        continue;
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    object value = null;
                    if (type == typeof(string))
                        value = $"{property.Name} {n}";
                    else if (type == typeof(DateTime))
                        value = DateTime.Today.AddDays(n);
                    else if (type.IsPrimitive && type != typeof(bool) && type != typeof(char) || type == typeof(decimal))
                        value = Convert.ChangeType(n, type);
                    if (value != null)
                        property.SetValue(obj, value);
                }
                list.Add(obj);
            }
            return list;
        }
    }
}
