// Plain Android stand-in (stubs/): a layout inflater. No layout files are read here: inflating
// gives a plain frame layout, added to the root when asked.
namespace Android.Views
{
    public partial class LayoutInflater : Java.Lang.Object
    {
        LayoutInflater(Android.Content.Context context) { Context = context; }

        public Android.Content.Context Context { get; }

        public static LayoutInflater From(Android.Content.Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = new Android.Widget.FrameLayout(Context ?? root?.Context);
            if (attachToRoot && root != null)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }
}
