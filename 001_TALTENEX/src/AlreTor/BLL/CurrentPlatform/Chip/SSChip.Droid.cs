/*
 * Provides default chip styling and a Material chip subclass that can carry an arbitrary object.
 * SSChipViewSource returns fixed defaults through virtual getters, so a subclass overrides only
 * the values it wants to change. The text colour and font getters take the chip, so an override
 * can vary those per chip, while the other getters cannot. SSMaterialChip adds only a Payload
 * property to the Material Chip.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Chip;

namespace AlreTor.BLL.CurrentPlatform.Chip
{
    /// <summary>
    /// Selected and unselected states come in pairs of getters for border colour, background
    /// colour, text colour and font.
    /// </summary>
    public class SSChipViewSource
    {
        public virtual float GetChipViewCornerRadius()
        {
            return -1;
        }

        public virtual int GetChipViewHorizontalPadding()
        {
            return 10.Px();
        }

        public virtual int GetChipViewVerticalPadding()
        {
            return 6.Px();
        }

        public virtual int GetChipViewBorderWidth()
        {
            // A border width of 0 combined with transparent border colours means no border is
            // drawn by default.
            return 0;
        }

        public virtual Android.Graphics.Color GetChipViewBorderColor()
        {
            return Android.Graphics.Color.Transparent;
        }

        public virtual Android.Graphics.Color GetChipViewSelectedBorderColor()
        {
            return Android.Graphics.Color.Transparent;
        }

        public virtual Android.Graphics.Color GetChipViewBackgroundColor()
        {
            return Android.Graphics.Color.Rgb(235, 235, 235);
        }

        public virtual Android.Graphics.Color GetChipViewSelectedBackgroundColor()
        {
            // The selected background (200 grey) is darker than the unselected one (235 grey), so
            // selection shows with the default colours.
            return Android.Graphics.Color.Rgb(200, 200, 200);
        }

        public virtual Android.Graphics.Color GetChipViewTextColor(SSChip chip)
        {
            return Android.Graphics.Color.DarkGray;
        }

        public virtual Android.Graphics.Color GetChipViewSelectedTextColor(SSChip chip)
        {
            return Android.Graphics.Color.Black;
        }

        public virtual float GetChipViewTextSize()
        {
            // Unlike the paddings, the text size is returned as a plain number without Px().
            return 10;
        }

        public virtual Android.Graphics.Typeface GetChipViewFont(SSChip chip)
        {
            return Typeface.Default;
        }

        public virtual Android.Graphics.Typeface GetChipViewSelectedFont(SSChip chip)
        {
            return Typeface.DefaultBold;
        }

        public virtual int GetChipViewCloseDrawable()
        {
            // Android never assigns resource id 0, so these defaults supply no close or select
            // drawable.
            return 0;
        }

        public virtual int GetChipViewSelectDrawable()
        {
            return 0;
        }
    }

    public class SSMaterialChip : Google.Android.Material.Chip.Chip
    {
        /// <summary>
        /// Payload links a chip to the object it represents, and is set through the second
        /// constructor or assigned later.
        /// </summary>
        public object Payload { get; set; }

        public SSMaterialChip(Context context) : base(context)
        {
        }

        public SSMaterialChip(Context context, object payload) : base(context)
        {
            this.Payload = payload;
        }
    }
}
