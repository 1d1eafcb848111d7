// Plain Android stand-in (stubs/): java.io readers over a .NET stream, read line by line.
namespace Java.IO
{
    public partial class Reader : Java.Lang.Object
    {
        internal System.IO.TextReader Text { get; set; }

        public virtual void Close() => Text?.Dispose();
    }

    public partial class InputStreamReader : Reader
    {
        public InputStreamReader(System.IO.Stream input) { Text = new System.IO.StreamReader(input); }
    }

    public partial class BufferedReader : Reader
    {
        public BufferedReader(Reader input) { Text = input.Text; }

        /// <summary>The next line without its line break; null at the end.</summary>
        public string ReadLine() => Text.ReadLine();
    }
}
