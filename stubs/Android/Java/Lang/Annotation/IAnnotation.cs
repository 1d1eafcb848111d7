// Plain Android stand-in (stubs/): java.lang.annotation.Annotation, the base of bound Java annotations.
namespace Java.Lang.Annotation
{
    public partial interface IAnnotation : Android.Runtime.IJavaObject
    {
    }
}
