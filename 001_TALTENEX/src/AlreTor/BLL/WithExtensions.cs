using System;

namespace AlreTor.BLL
{
    public static class WithExtensions
    {
        /// <summary>
        /// Runs the action on the object (when it is not null) and returns the same object, so a
        /// new or cast object can be set up inline.
        /// </summary>
        public static T With<T>(this T obj, Action<T> action)
        {
            if (obj != null)
                action?.Invoke(obj);
            return obj;
        }
    }
}
