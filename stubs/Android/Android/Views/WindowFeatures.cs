// Plain Android stand-in (stubs/): window features, with Android's values.
namespace Android.Views
{
    public enum WindowFeatures { NoTitle = 1 }
}
