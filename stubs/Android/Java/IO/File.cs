// Plain Android stand-in (stubs/): java.io.File, named by the bindings as a parameter.
namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
    }
}
