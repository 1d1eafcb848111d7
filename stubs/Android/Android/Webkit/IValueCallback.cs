// Plain Android stand-in (stubs/): the callback that gets a value, such as a script's result.
namespace Android.Webkit
{
    public partial interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }
}
