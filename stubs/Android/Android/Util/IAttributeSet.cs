// Plain Android stand-in (stubs/): the attributes of a view inflated from a layout file.
namespace Android.Util
{
    public partial interface IAttributeSet
    {
    }
}
