// Plain Android stand-in (stubs/): the Glide image loader (nothing loads; Into gives the view's target).
namespace Bumptech.Glide
{
    public partial class Glide : Java.Lang.Object
    {
        public static RequestManager With(Android.Content.Context context) => new RequestManager();
    }

    public partial class RequestManager : Java.Lang.Object
    {
        public RequestBuilder Load(Android.Net.Uri uri) => new RequestBuilder { Model = uri };
    }

    public partial class RequestBuilder : Java.Lang.Object
    {
        public object Model { get; set; }

        /// <summary>
        /// Nothing loads here; Glide's Into starts loading the model into the view.
        /// </summary>
        public Request.Target.ViewTarget Into(Android.Widget.ImageView view) => new Request.Target.ViewTarget(view);
    }
}

namespace Bumptech.Glide.Request.Target
{
    public partial class ViewTarget : Java.Lang.Object
    {
        public ViewTarget(Android.Views.View view)
        {
            View = view;
        }

        public Android.Views.View View { get; }
    }
}
