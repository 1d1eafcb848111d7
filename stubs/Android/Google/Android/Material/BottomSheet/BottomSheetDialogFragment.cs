// Plain stand-in (stubs/) for Google's Material components: a bottom sheet, a dialog fragment whose
// dialog has a behaviour that keeps its state (expanded, collapsed, hidden).
namespace Google.Android.Material.BottomSheet
{
    public partial class BottomSheetDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        public BottomSheetDialogFragment() { }

        public override global::Android.App.Dialog OnCreateDialog(global::Android.OS.Bundle savedInstanceState) => new BottomSheetDialog(RequireContext(), Theme);
    }

    public partial class BottomSheetDialog : AndroidX.AppCompat.App.AppCompatDialog
    {
        public BottomSheetDialog(global::Android.Content.Context context) : base(context) { }

        public BottomSheetDialog(global::Android.Content.Context context, int theme) : base(context, theme) { }

        public BottomSheetBehavior Behavior { get; } = new BottomSheetBehavior();
    }

    public partial class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateDragging = 1;
        public const int StateSettling = 2;
        public const int StateExpanded = 3;
        public const int StateCollapsed = 4;
        public const int StateHidden = 5;
        public const int StateHalfExpanded = 6;

        /// <summary>
        /// Setting the state only stores it here; Material's behaviour also moves the sheet to that
        /// state.
        /// </summary>
        public int State { get; set; } = StateCollapsed;

        public int PeekHeight { get; set; }

        public bool Hideable { get; set; }

        public bool SkipCollapsed { get; set; }

        public bool Draggable { get; set; } = true;

        public bool FitToContents { get; set; } = true;

        public bool ShouldRemoveExpandedCorners { get; set; } = true;

        /// <summary>
        /// Empty here; Material stops the sheet's corner shape from animating.
        /// </summary>
        public void DisableShapeAnimations() { }
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public override Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState) => new AppCompatDialog(RequireContext(), Theme);
    }

    public partial class AppCompatDialog : Android.App.Dialog
    {
        public AppCompatDialog(Android.Content.Context context) : base(context) { }

        public AppCompatDialog(Android.Content.Context context, int theme) : base(context, theme) { }
    }
}
