using System;

namespace AlreTor.BLL
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Writes a one-line warning naming where the exception was caught (e.g. the class).
        /// </summary>
        public static void WriteWarningToConsole(this Exception ex, string source)
        {
            if (ex == null)
                return;
            Console.WriteLine($"Warning ({source}): {ex.GetType().FullName}: {ex.Message}");
        }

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
