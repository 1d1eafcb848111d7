using System;

namespace AlreTor.BLL
{
    public static class ExceptionWarningExtensions
    {
        /// <summary>
        /// Writes a one-line warning for the exception, naming where it was caught (source), with
        /// each inner exception's type and message; no stack trace.
        /// </summary>
        public static void WriteWarningToConsole(this Exception ex, string source = null)
        {
            if (ex == null)
                return;
            var text = $"Warning{(string.IsNullOrEmpty(source) ? "" : $" ({source})")}: {ex.GetType().FullName}: {ex.Message}";
            for (var e = ex.InnerException; e != null; e = e.InnerException)
                text += $" --> {e.GetType().FullName}: {e.Message}";
            Console.WriteLine(text);
        }
    }
}
