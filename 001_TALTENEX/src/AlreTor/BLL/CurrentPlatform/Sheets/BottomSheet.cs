/*
 * Hosts a BottomSheetViewBase inside a Material bottom-sheet dialog fragment and keeps the most
 * recently created sheet in one static field, so static helpers can show, expand, collapse and
 * dismiss it and forward keyboard changes to it. The ShowView and ShowPickerList helpers create a
 * new sheet, attach the view, show it through the activity's fragment manager and route the view's
 * CloseSheetRequested to DismissSheet. PreparePickerList does the same setup without showing,
 * leaving ShowStaticBottomSheet to display it later. On the fragment side, OnCreate applies the
 * style overlay, OnCreateView wraps the custom view in a frame and OnViewCreated opens the sheet
 * expanded.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Google.Android.Material.BottomSheet;
using static AlreTor.BLL.SSLib;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Sheets;
using Color = Android.Graphics.Color;

namespace AlreTor.BLL.CurrentPlatform.Sheets;

public class BottomSheet : BottomSheetDialogFragment {
    /// <summary>
    /// True from the moment a helper assigns staticBottomSheet until DismissSheet clears it;
    /// calling Dismiss directly on the instance, as picker selection does, leaves the field set.
    /// </summary>
    public static bool IsOpen => staticBottomSheet is not null;
    /// <summary>
    /// Only one sheet is tracked: each helper overwrites this field, so every static member acts on
    /// the newest sheet.
    /// </summary>
    private static BottomSheet staticBottomSheet = null;

    public Action DidDismiss { get; set; }

    public BottomSheetViewBase CustomView { get; set; }

    public bool IsClosing { get; set; }

    public bool IsDraggable { get; set; }

    public bool IsSearchable { get; set; }

    /// <summary>
    /// Requires a tracked sheet whose dialog already exists; with no sheet the access throws.
    /// </summary>
    private static BottomSheetBehavior SheetBehavior => ((BottomSheetDialog) staticBottomSheet.Dialog).Behavior;

    public bool Modal { get; set; } = true;

    public bool DismissOnTouchOutside { get; set; } = true;

    public Color SheetBackgroundColor { get; set; } = Color.White;

    /// <summary>
    /// Static, so a change applies to sheets whose OnCreate runs afterwards.
    /// </summary>
    public static string StyleName = "AlreTor.ThemeOverlay.TopRounded.BottomSheetDialog";

    public BottomSheet() { }

    public BottomSheet(bool searchable) {
        IsSearchable = searchable;
    }

    /// <summary>
    /// Runs DidDismiss for every way the dialog closes: a picker selection, CloseSheetRequested, a
    /// broker request, or the user dismissing the sheet.
    /// </summary>
    public override void OnDismiss(IDialogInterface dialog) {
        DidDismiss?.Invoke();

        base.OnDismiss(dialog);
    }

    public override void OnCreate(Bundle savedInstanceState) {
        base.OnCreate(savedInstanceState);

        var styleName = StyleName;
        var styleResource = AppResources.GetStyleResource(styleName);
        // The overlay is applied only when the lookup yields a positive resource id; otherwise the
        // default dialog theme stays.
        if (styleResource > 0)
            SetStyle((int)DialogFragmentStyle.Normal, styleResource);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
        // Searchable sheets are sized to the full screen height and other sheets wrap their
        // content; the root and the custom view both use this height.
        var contentHeight = IsSearchable ? Screen.Height : LP.WrapContent;

        var root = new FrameLayout(Context) {
            LayoutParameters = new ViewGroup.LayoutParams(LP.MatchParent, contentHeight)
        };

        // Without a CustomView the sheet shows an empty frame.
        if (CustomView is not null) {
            root.Add(CustomView);
            root.SetFrameLayoutParameters(LP.MatchParent, contentHeight);
        }

        return root;
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState) {
        base.OnViewCreated(view, savedInstanceState);

        // Uses this instance's own dialog, so it also works for a fragment rebuilt by the system.
        ((BottomSheetDialog) Dialog).Behavior.With(x => {
            x.Draggable = IsDraggable;
            x.DisableShapeAnimations();

            // Opens straight in the expanded state instead of the collapsed peek height, and keeps
            // the rounded corners once expanded.
            x.State = BottomSheetBehavior.StateExpanded;
            x.ShouldRemoveExpandedCorners = false;
        });
    }

    /// <summary>
    /// The view's close request goes through DismissSheet, which also clears the static reference
    /// so IsOpen turns false.
    /// </summary>
    public static void ShowView(AndroidX.Fragment.App.FragmentActivity activity, BottomSheetViewBase view) {
        staticBottomSheet = new BottomSheet();
        staticBottomSheet.CustomView = view;
        staticBottomSheet.Show(activity.SupportFragmentManager, "BottomSheet_CustomView");

        view.CloseSheetRequested = () => {
            DismissSheet();
        };
    }

    /// <summary>
    /// Same as the overload above, but also stores the callback as DidDismiss so it runs on any
    /// dismissal.
    /// </summary>
    public static void ShowView(AndroidX.Fragment.App.FragmentActivity activity, BottomSheetViewBase view, Action didDimiss) {
        staticBottomSheet = new BottomSheet();
        staticBottomSheet.CustomView = view;
        staticBottomSheet.Show(activity.SupportFragmentManager, "BottomSheet_CustomView");

        staticBottomSheet.DidDismiss = didDimiss;

        view.CloseSheetRequested = () => {
            DismissSheet();
        };
    }

    /// <summary>
    /// Array and shorter overloads convert to a list and forward, with canDrag false where they
    /// omit it.
    /// </summary>
    public static BottomSheetViewBase ShowPickerList(AndroidX.Fragment.App.FragmentActivity activity, string sheetTitle, RecyclerViewHolderModel[] items, int? initiallySelectedIndex, Action<int> sheetAction) {
        return ShowPickerList(activity, sheetTitle, items.ToList(), initiallySelectedIndex, false, sheetAction);
    }

    public static BottomSheetViewBase ShowPickerList(AndroidX.Fragment.App.FragmentActivity activity, string sheetTitle, List<RecyclerViewHolderModel> items, Action<int> onItemSelected) {
        return ShowPickerList(activity, sheetTitle, items, null, false, onItemSelected);
    }

    public static BottomSheetViewBase ShowPickerList(AndroidX.Fragment.App.FragmentActivity activity, string sheetTitle, RecyclerViewHolderModel[] items, int? initiallySelectedIndex, bool canDrag, Action<int> indexSelected) {
        return ShowPickerList(activity, sheetTitle, items.ToList(), initiallySelectedIndex, canDrag, indexSelected);
    }

    /// <summary>
    /// Single-choice picker: a null initial index becomes -1 for the view. The first tap sets
    /// IsClosing, reports the index and dismisses; taps arriving while the sheet closes are
    /// dropped, so tapping row 2 twice quickly calls indexSelected(2) once.
    /// </summary>
    public static BottomSheetViewBase ShowPickerList(AndroidX.Fragment.App.FragmentActivity activity, string sheetTitle, List<RecyclerViewHolderModel> items, int? initiallySelectedIndex, bool canDrag, Action<int> indexSelected) {
        var tempSelectedIndex = -1;

        staticBottomSheet = new BottomSheet();
        var customView = new SSBottomSheetRecyclerView(activity, items, sheetTitle, initiallySelectedIndex ?? (-1));
        customView.ShowItemDelimiters();
        staticBottomSheet.CustomView = customView;
        customView.ItemSelected = x => {
            if (staticBottomSheet.IsClosing)
                return;

            staticBottomSheet.IsClosing = true;
            tempSelectedIndex = x.Index;
            indexSelected?.Invoke(x.Index);
            staticBottomSheet.Dismiss();
            x.Index.Log();
        };

        staticBottomSheet.Show(activity.SupportFragmentManager, "BottomSheet_PickerList");

        customView.CloseSheetRequested = () => {
            DismissSheet();
        };

        return customView;
    }

    public static BottomSheetViewBase ShowPickerList(AndroidX.Fragment.App.FragmentActivity activity, SheetCaptionInfo sheetCaptionInfo, RecyclerViewHolderModel[] items, int? initiallySelectedIndex, bool canDrag, Action<int> indexSelected) {
        return ShowPickerList(activity, sheetCaptionInfo, items.ToList(), initiallySelectedIndex, canDrag, indexSelected);
    }

    /// <summary>
    /// Same flow as the title-based picker; the caption info supplies the title, the close text and
    /// the optional left icon.
    /// </summary>
    public static BottomSheetViewBase ShowPickerList(AndroidX.Fragment.App.FragmentActivity activity, SheetCaptionInfo sheetCaptionInfo, List<RecyclerViewHolderModel> items, int? initiallySelectedIndex, bool canDrag, Action<int> indexSelected) {
        var tempSelectedIndex = -1;

        staticBottomSheet = new BottomSheet();
        var customView = new SSBottomSheetRecyclerView(activity, items, sheetCaptionInfo, initiallySelectedIndex ?? (-1));
        customView.ShowItemDelimiters();
        staticBottomSheet.CustomView = customView;
        customView.ItemSelected = x => {
            if (staticBottomSheet.IsClosing)
                return;

            staticBottomSheet.IsClosing = true;
            tempSelectedIndex = x.Index;
            indexSelected?.Invoke(x.Index);
            staticBottomSheet.Dismiss();
            x.Index.Log();
        };

        staticBottomSheet.Show(activity.SupportFragmentManager, "BottomSheet_PickerList");

        customView.CloseSheetRequested = () => {
            DismissSheet();
        };

        return customView;
    }

    /// <summary>
    /// Picker driven by a broker, which supplies items, caption, initial focus and the selection
    /// mode, and receives a DismissSheet delegate so it can close the sheet itself. On any
    /// dismissal the broker's SheetDismissed gets its SelectedItems.
    /// </summary>
    public static BottomSheetViewBase ShowPickerList(AndroidX.Fragment.App.FragmentActivity activity, SheetBroker sheetBroker, Action<int> indexSelected) {
        var tempSelectedIndex = -1;

        staticBottomSheet = new BottomSheet();
        var customView = new SSBottomSheetRecyclerView(activity, sheetBroker.SourceItems.ToList(), sheetBroker.CaptionInfo, sheetBroker.InitiallyFocusedIndex);
        customView.AllowsMultipleSelection = sheetBroker.AllowsMultipleSelection;
        customView.ShowItemDelimiters();
        staticBottomSheet.CustomView = customView;
        customView.ItemSelected = x => {
            if (staticBottomSheet.IsClosing)
                return;

            // In multiple-selection mode IsClosing is never set and the sheet stays open, so every
            // tap is reported.
            if (sheetBroker.AllowsMultipleSelection) {
                indexSelected?.Invoke(x.Index);
            } else {
                staticBottomSheet.IsClosing = true;
                tempSelectedIndex = x.Index;
                indexSelected?.Invoke(x.Index);
                staticBottomSheet.Dismiss();
                x.Index.Log();
            }
        };

        staticBottomSheet.Show(activity.SupportFragmentManager, "BottomSheet_PickerList");

        customView.CloseSheetRequested = () => {
            DismissSheet();
        };

        // Calls Dismiss on whichever sheet the static field holds when the broker invokes it.
        sheetBroker.DismissSheet = () => {
            staticBottomSheet.Dismiss();
        };

        staticBottomSheet.DidDismiss = () => {
            sheetBroker.SheetDismissed?.Invoke(sheetBroker.SelectedItems);
        };

        return customView;
    }

    /// <summary>
    /// Builds the picker without showing it; the caller must later call ShowStaticBottomSheet. The
    /// selection callback receives both the item model and its index.
    /// </summary>
    public static BottomSheetViewBase PreparePickerList(AndroidX.Fragment.App.FragmentActivity activity, string sheetTitle, List<RecyclerViewHolderModel> items, int? initiallySelectedIndex, bool canDrag, Action<(RecyclerViewHolderModel data, int Index)> itemSelected, Action willDismiss) {
        var tempSelectedIndex = -1;

        staticBottomSheet = new BottomSheet();
        var customView = new SSBottomSheetRecyclerView(activity, items, sheetTitle, initiallySelectedIndex ?? (-1), false);

        staticBottomSheet.CustomView = customView;
        customView.ItemSelected = x => {
            if (staticBottomSheet.IsClosing)
                return;

            staticBottomSheet.IsClosing = true;
            tempSelectedIndex = x.Index;
            itemSelected?.Invoke(x);
            staticBottomSheet.Dismiss();
            x.Index.Log();
        };

        customView.CloseSheetRequested = () => {
            DismissSheet();
        };

        return customView;
    }

    /// <summary>
    /// Passing searchable to the sheet gives it full screen height, and FillContentHeight lets the
    /// view's content area stretch to that height.
    /// </summary>
    public static BottomSheetViewBase PreparePickerList(AndroidX.Fragment.App.FragmentActivity activity, string sheetTitle, List<RecyclerViewHolderModel> items, int? initiallySelectedIndex, bool canDrag, bool searchable, Action<(RecyclerViewHolderModel data, int Index)> itemSelected, Action willDismiss) {
        var tempSelectedIndex = -1;

        staticBottomSheet = new BottomSheet(searchable);
        var customView = new SSBottomSheetRecyclerView(activity, items, sheetTitle, initiallySelectedIndex ?? (-1), false);

        staticBottomSheet.CustomView = customView;
        customView.FillContentHeight = searchable;
        customView.ItemSelected = x => {
            if (staticBottomSheet.IsClosing)
                return;

            staticBottomSheet.IsClosing = true;
            tempSelectedIndex = x.Index;
            itemSelected?.Invoke(x);
            staticBottomSheet.Dismiss();
            x.Index.Log();
        };

        customView.CloseSheetRequested = () => {
            DismissSheet();
        };

        return customView;
    }

    /// <summary>
    /// Requires a sheet prepared by PreparePickerList; shows it under the picker-list tag.
    /// </summary>
    public static void ShowStaticBottomSheet(AndroidX.Fragment.App.FragmentActivity activity) {
        staticBottomSheet.Show(activity.SupportFragmentManager, "BottomSheet_PickerList");
    }

    /// <summary>
    /// Requires a tracked sheet with a CustomView; expands it and tells the view the keyboard is
    /// visible with height 0.
    /// </summary>
    public static void ExpandSheet() {
        SheetBehavior.State = BottomSheetBehavior.StateExpanded;
        staticBottomSheet.CustomView.AdjustForKeyboardVisibility(true, 0);
    }

    /// <summary>
    /// Collapses to the peek height and tells the view the keyboard is hidden.
    /// </summary>
    public static void CollapseSheet() {
        SheetBehavior.State = BottomSheetBehavior.StateCollapsed;
        staticBottomSheet.CustomView.AdjustForKeyboardVisibility(false, 0);
    }

    /// <summary>
    /// Does nothing when no sheet is tracked; clearing the field makes IsOpen false and keeps a
    /// second call from dismissing again.
    /// </summary>
    public static void DismissSheet() {
        if (staticBottomSheet is not null) {
            staticBottomSheet.Dismiss();
            staticBottomSheet = null;
        }
    }

    /// <summary>
    /// The null checks let callers forward keyboard changes at any time, even when no sheet or no
    /// custom view exists.
    /// </summary>
    public static void NotifyKeyboardVisibilityChanged(bool keyboardVisible, int keyboardHeight) {
        if (staticBottomSheet is null)
            return;

        if (staticBottomSheet.CustomView is null)
            return;

        staticBottomSheet.CustomView.AdjustForKeyboardVisibility(keyboardVisible, keyboardHeight);
    }
}
