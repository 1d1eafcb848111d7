namespace AlreTor.BLL
{
    public static class LogExtensions
    {
        /// <summary>Writes the value to the log (SSLogger).</summary>
        public static void Log(this object value) => SSLogger.Log(value);
    }
}
