// Plain stand-in (stubs/) for Material's chip group: a view group of chips; nothing lays out, so every chip is on the first row.
namespace Google.Android.Material.Chip
{
    public partial class ChipGroup : global::Android.Views.ViewGroup
    {
        public ChipGroup(global::Android.Content.Context context) : base(context) { }

        public ChipGroup(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public int ChipSpacingHorizontal { get; set; }

        public int ChipSpacingVertical { get; set; }

        public int GetRowIndex(global::Android.Views.View child) => 0;
    }
}
