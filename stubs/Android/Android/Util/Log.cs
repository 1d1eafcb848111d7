// Plain Android stand-in (stubs/): the device log is this process's standard error.
namespace Android.Util
{
    public sealed partial class Log : Java.Lang.Object
    {
        /// <summary>
        /// Returns the length in characters of the written line, where the platform returns bytes
        /// written.
        /// </summary>
        public static int Error(string tag, string msg)
        {
            var line = $"E/{tag}: {msg}";
            System.Console.Error.WriteLine(line);
            return line.Length;
        }

        public static int Warn(string tag, string msg) => Write("W", tag, msg);

        public static int Info(string tag, string msg) => Write("I", tag, msg);

        public static int Debug(string tag, string msg) => Write("D", tag, msg);

        static int Write(string level, string tag, string msg)
        {
            var line = $"{level}/{tag}: {msg}";
            System.Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}
