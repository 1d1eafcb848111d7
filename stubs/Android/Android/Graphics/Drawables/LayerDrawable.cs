// Plain Android stand-in (stubs/): a drawable made of layers, kept in order.
namespace Android.Graphics.Drawables
{
    public partial class LayerDrawable : Drawable
    {
        readonly System.Collections.Generic.Dictionary<int, (int Left, int Top, int Right, int Bottom)> insets = new System.Collections.Generic.Dictionary<int, (int, int, int, int)>();

        public void SetLayerInset(int index, int l, int t, int r, int b) => insets[index] = (l, t, r, b);

        public (int Left, int Top, int Right, int Bottom) GetLayerInset(int index) => insets.TryGetValue(index, out var i) ? i : (0, 0, 0, 0);

        readonly Drawable[] layers;

        /// <summary>
        /// Intrinsic size stays -1 here; Android derives it from the layers and their insets.
        /// </summary>
        public LayerDrawable(Drawable[] layers) { this.layers = layers ?? new Drawable[0]; }
    }
}
