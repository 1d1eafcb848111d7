// Plain Android stand-in (stubs/): Essentials' FileResult, a file the user picked, read from this
// machine's disk.
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Maui.Storage
{
    public partial class FileResult
    {
        public FileResult(string fullPath) { FullPath = fullPath; }

        public string FullPath { get; }

        public string FileName => Path.GetFileName(FullPath);

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }
}
