// Plain Android stand-in (stubs/): the application object. The host example creates the app's
// own Application subclass; the first one created is the process's context.
namespace Android.App
{
    public partial class Application : Android.Content.Context
    {
        static Android.Content.Context context;

        public Application()
        {
            context ??= this;
        }

        public static Android.Content.Context Context => context ??= new Application();

        public virtual void OnCreate() { }
    }
}
