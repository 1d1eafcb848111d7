using System;

namespace AlreTor.BLL
{
    public static class WithExtensions
    {
        /// <summary>
        /// Runs action on obj where obj is not null, and gives obj back, so that an object can be
        /// set up inside an expression (<c>new X().With(x => ...)</c>, <c>(y as X).With(...)</c>).
        /// </summary>
        public static T With<T>(this T obj, Action<T> action)
        {
            if (obj != null)
                action?.Invoke(obj);
            return obj;
        }
    }
}
