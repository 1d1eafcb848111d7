// Plain Android stand-in (stubs/): View.inflate, the layout inflater's short form.
namespace Android.Views
{
    public partial class View
    {
        public static View Inflate(Android.Content.Context context, int resource, ViewGroup root)
            => LayoutInflater.From(context).Inflate(resource, root);
    }
}
