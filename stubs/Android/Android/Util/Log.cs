// Plain Android stand-in (stubs/): the device log is this process's standard error.
namespace Android.Util
{
    public sealed partial class Log : Java.Lang.Object
    {
        public static int Error(string tag, string msg)
        {
            var line = $"E/{tag}: {msg}";
            System.Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}
