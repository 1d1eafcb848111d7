// Plain Android stand-in (stubs/): an activity, a screen of the app.
namespace Android.App
{
    public partial class Activity : Android.Content.Context
    {
    }
}
