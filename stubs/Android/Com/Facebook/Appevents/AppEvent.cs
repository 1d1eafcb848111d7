// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: one app event, named by the bindings as a list item.
namespace Com.Facebook.Appevents
{
    public partial class AppEvent : Java.Lang.Object
    {
    }
}
