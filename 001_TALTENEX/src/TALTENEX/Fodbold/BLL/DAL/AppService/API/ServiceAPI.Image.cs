using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using Android.Graphics;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class Image
        {
            /// <summary>
            /// The picture at url, fetched and decoded on the calling thread (a notification is
            /// built with it); null when it cannot be had or decoded.
            /// </summary>
            public static Bitmap GetImage(string url)
            {
                var bytes = Task.Run(() => new ServiceProxy<string>().GetBytes(url)).GetAwaiter().GetResult();
                return bytes == null ? null : BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
            }
        }
    }
}
