// Plain Android stand-in (stubs/): the device part of Essentials' MediaPicker. There is no photo
// library here: picking ends as if the user cancelled (null).
using System.Threading.Tasks;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.Media
{
    public static partial class MediaPicker
    {
        public static Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);
    }

    public partial class MediaPickerOptions
    {
        public string Title { get; set; }
    }
}
