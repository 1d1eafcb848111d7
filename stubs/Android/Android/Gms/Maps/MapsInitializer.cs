// Plain stand-in (stubs/) for the Google Maps SDK's initializer: initialising completes at once with the renderer asked for.
namespace Android.Gms.Maps
{
    public partial interface IOnMapsSdkInitializedCallback : Android.Runtime.IJavaObject
    {
        void OnMapsSdkInitialized(MapsInitializer.Renderer p0);
    }

    public sealed partial class MapsInitializer : Java.Lang.Object
    {
        public static int Initialize(Android.Content.Context context) => 0;

        /// <summary>
        /// The callback runs at once on the calling thread with the renderer asked for; the real
        /// SDK may report a different renderer.
        /// </summary>
        public static int Initialize(Android.Content.Context context, Renderer preferredRenderer, IOnMapsSdkInitializedCallback callback)
        {
            callback?.OnMapsSdkInitialized(preferredRenderer == Renderer.Legacy ? Renderer.Legacy : Renderer.Latest);
            return 0;
        }

        public sealed partial class Renderer : Java.Lang.Object
        {
            readonly string name;

            Renderer(string name) { this.name = name; }

            public static Renderer Latest { get; } = new Renderer("LATEST");

            public static Renderer Legacy { get; } = new Renderer("LEGACY");

            public override string ToString() => name;
        }
    }
}
