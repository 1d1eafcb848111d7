// Plain Android stand-in (stubs/): an intent, named by the bindings as a parameter.
namespace Android.Content
{
    public partial class Intent : Java.Lang.Object
    {
    }
}
