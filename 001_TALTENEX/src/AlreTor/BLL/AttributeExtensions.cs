/*
 * Reflection helpers that read attributes of type T, either from a given member or from the
 * runtime type of an object, plus a presence check built on the object form.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace AlreTor.BLL
{
    public static class AttributeExtensions
    {
        public static IEnumerable<T> GetCustomAttributes<T>(this MemberInfo memberInfo, bool inherit = false) where T : Attribute
        {
            return (IEnumerable<T>)(object)Attribute.GetCustomAttributes(memberInfo, typeof(T), inherit).Cast<T>();
        }

        /// <summary>
        /// Reads from the object's runtime type, not from a member, so a subclass instance is
        /// checked on its own type; inherit decides whether base-class attributes count.
        /// </summary>
        public static IEnumerable<T> GetAttributes<T>(this object @this, bool inherit = false) where T : Attribute
        {
            return (IEnumerable<T>)(object)@this.GetType().GetCustomAttributes(typeof(T), inherit).Cast<T>();
        }

        public static Boolean HasAttribute<T>(this object @this, bool inherit = false) where T : Attribute
        {
            return @this.GetAttributes<T>(inherit).NotNullAndAny();
        }
    }
}
