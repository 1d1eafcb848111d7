// Plain Android stand-in (stubs/): a view keeps what is set on it and its context. Nothing draws.
namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        public View(Android.Content.Context context) { Context = context; }

        public Android.Content.Context Context { get; }

        public int Id { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public partial interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }
    }
}
