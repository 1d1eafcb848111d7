/*
 * Lets Picasso's logging flag be set inside a call chain by returning the same instance.
 */
using API = Square.Picasso;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class PicassoExtensions
    {
        public static API.Picasso SetLoggingEnabled(this API.Picasso picasso, bool enabled)
        {
            picasso.LoggingEnabled = enabled;
            return picasso;
        }
    }
}
