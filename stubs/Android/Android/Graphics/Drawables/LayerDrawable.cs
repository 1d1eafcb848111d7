// Plain Android stand-in (stubs/): a drawable made of layers, kept in order.
namespace Android.Graphics.Drawables
{
    public partial class LayerDrawable : Drawable
    {
        readonly Drawable[] layers;

        public LayerDrawable(Drawable[] layers) { this.layers = layers ?? new Drawable[0]; }

        public int NumberOfLayers => layers.Length;

        public Drawable GetDrawable(int index) => index >= 0 && index < layers.Length ? layers[index] : null;
    }
}
