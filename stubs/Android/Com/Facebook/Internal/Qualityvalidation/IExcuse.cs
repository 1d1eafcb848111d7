// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: the Excuse annotation, named by the bindings as an array item.
namespace Com.Facebook.Internal.Qualityvalidation
{
    public partial interface IExcuse : Java.Lang.Annotation.IAnnotation
    {
    }
}
