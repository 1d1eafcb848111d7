// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: a video to share, named by the bindings as a parameter.
namespace Com.Facebook.Share.Model
{
    public partial class ShareVideoContent : ShareContent
    {
    }
}
