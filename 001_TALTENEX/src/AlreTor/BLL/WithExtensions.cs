using System;

namespace AlreTor.BLL
{
    public static class WithExtensions
    {
        /// <summary>
        /// Runs the action on the object when it is not null and returns the object, so that it
        /// can be set up inline (e.g. <c>new LayoutParams(w, h).With(x => x.AddRule(...))</c>).
        /// </summary>
        public static T With<T>(this T obj, Action<T> action)
        {
            if (obj != null)
                action?.Invoke(obj);
            return obj;
        }
    }
}
