// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: a model tensor, named by the bindings as a parameter.
namespace Com.Facebook.Appevents.ML
{
    public partial class MTensor : Java.Lang.Object
    {
    }
}
