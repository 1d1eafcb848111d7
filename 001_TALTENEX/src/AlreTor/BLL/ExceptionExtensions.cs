using System;

namespace AlreTor.BLL
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Writes the exception's type and message, with each inner exception's, to the console;
        /// the stack trace follows unless withStackTrace is false.
        /// </summary>
        public static void WriteToConsole(this Exception ex, bool withStackTrace = true)
        {
            if (ex == null)
                return;
            for (var e = ex; e != null; e = e.InnerException)
                Console.WriteLine($"{(e == ex ? "Exception" : "Inner exception")}: {e.GetType().FullName}: {e.Message}");
            if (withStackTrace && ex.StackTrace != null)
                Console.WriteLine(ex.StackTrace);
        }
    }
}
