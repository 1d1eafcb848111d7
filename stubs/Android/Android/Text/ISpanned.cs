// Plain Android stand-in (stubs/): text with markup spans.
namespace Android.Text
{
    public partial interface ISpanned
    {
    }
}
