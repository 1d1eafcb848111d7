/*
 * Hosts one of three content layouts in an Android fragment: a RecyclerViewExtended, a
 * NestedScrollViewExtended, or an SSWebView stacked inside a nested scroll view. Callers pick the
 * layout through the static Create*Fragment factories, which call private constructors. Those
 * constructors build the content view at once from the given Context and store the background
 * color and any top-aligned button or form configuration in fields. Factories with an out
 * parameter hand back the view they built, so callers can fill it before the fragment is shown.
 * When Android later calls OnCreateView, the fragment inflates its base layout, adds the prebuilt
 * views to the RelativeLayout inside it and arranges them according to which fields are set.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.UI;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    public sealed class FootballFlexibleContentFragment : Fragment
    {
        /// <summary>
        /// Set by the recycler-view constructors; when it is non-null, OnCreateView takes the
        /// recycler branch ahead of the web and scroll branches.
        /// </summary>
        public RecyclerViewExtended RecyclerView { get; set; }
        /// <summary>
        /// Set by the scroll-view constructors and by the web-view constructor, which nests the web
        /// view inside this scroll view.
        /// </summary>
        public NestedScrollViewExtended ScrollView { get; set; }
        /// <summary>
        /// Only the web-view constructor sets this. OnCreateView treats WebView and ScrollView both
        /// being non-null as web-view mode.
        /// </summary>
        public SSWebView WebView { get; set; }

        /// <summary>
        /// Stays null until OnCreateView has run with a form configuration, because the tile view
        /// needs the fragment's Context and is built there.
        /// </summary>
        public FormListItemTileView TopAlignedForm { get { return _topAlignedForm; } }

        /// <summary>
        /// Web-view mode only: invoked at the end of OnCreateView, after the height-change handler
        /// is attached, so the caller can start loading content.
        /// </summary>
        Action<SSWebView> _webViewReady = null;
        /// <summary>
        /// Transparent by default; every parameterized constructor overwrites it, so only the
        /// parameterless constructor keeps the transparent value.
        /// </summary>
        Color _backgroundColor = StyleManager.AppColor.Transparent.Color;

        #region init
        /// <summary>
        /// Public parameterless constructor, as Android requires for recreating fragments. With it
        /// no content view or configuration is set, so OnCreateView only inflates the base layout
        /// and paints it transparent.
        /// </summary>
        public FootballFlexibleContentFragment() { }
        #region recycler view
        /// <summary>
        /// The named null argument onRowSelected: null picks the Action&lt;int&gt; overload; a bare
        /// null would be ambiguous against the Action&lt;IndexPath&gt; overload.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor)
            : this(context, recyclerView, scrollView, backgroundColor, uiFeatures: null, onRowSelected: null)
        {
        }
        /// <summary>
        /// Same as the previous constructor but passes the UI features on to whichever view factory
        /// is used.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, UIFeature[] uiFeatures)
            : this(context, recyclerView, scrollView, backgroundColor, uiFeatures, onRowSelected: null)
        {
        }
        /// <summary>
        /// The recyclerView flag wins over scrollView: when both are true, the early return means
        /// only the recycler view is built. When both are false, no content view is built and
        /// OnCreateView shows just the colored background.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, UIFeature[] uiFeatures, Action<int> onRowSelected)
        {
            _backgroundColor = backgroundColor;

            if (recyclerView)
            {
                // The row-selected callback receives a flat int position in this overload, in
                // contrast to the IndexPath overloads below.
                RecyclerView = RecyclerViewFactory.Create(context, onRowSelected, uiFeatures);
                return;
            }
            if (scrollView)
            {
                // The scroll-view path ignores onRowSelected; only the UI features reach the
                // nested scroll view factory.
                ScrollView = ScrollViewFactory.CreateNested(context, uiFeatures: uiFeatures);
            }
        }

        /// <summary>
        /// Naming onRowIndexPathSelected routes the call to the IndexPath-based constructor instead
        /// of the int-based one.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, Action<IndexPath> onRowIndexPathSelected)
            : this(context, recyclerView, scrollView, backgroundColor, uiFeatures: null, onRowIndexPathSelected: onRowIndexPathSelected)
        {
        }
        /// <summary>
        /// Mirrors the int-based constructor, but the selection callback receives an IndexPath,
        /// which lets callers tell rows apart across sections.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, UIFeature[] uiFeatures, Action<IndexPath> onRowIndexPathSelected)
        {
            _backgroundColor = backgroundColor;

            if (recyclerView)
            {
                RecyclerView = RecyclerViewFactory.Create(context, onRowIndexPathSelected, uiFeatures);
                return;
            }
            if (scrollView)
            {
                ScrollView = ScrollViewFactory.CreateNested(context, uiFeatures: uiFeatures);
            }
        }

        /// <summary>
        /// Adds a button that OnCreateView places above the recycler view; no selection callback is
        /// wired here.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, ButtonInfo topAlignedButtonInfo)
            : this(context, recyclerView, scrollView, backgroundColor, uiFeatures: null, onRowSelected: null, topAlignedButtonInfo: topAlignedButtonInfo)
        {
        }
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, UIFeature[] uiFeatures, ButtonInfo topAlignedButtonInfo)
            : this(context, recyclerView, scrollView, backgroundColor, uiFeatures, onRowSelected: null, topAlignedButtonInfo: topAlignedButtonInfo)
        {
        }
        /// <summary>
        /// Stores the button info in a field only; the button itself is built in OnCreateView, once
        /// the fragment has a Context and the layout it goes into.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, UIFeature[] uiFeatures, Action<int> onRowSelected, ButtonInfo topAlignedButtonInfo)
        {
            _backgroundColor = backgroundColor;
            // Setting this makes OnCreateView build a top-aligned button and start the recycler
            // view below it.
            _topAlignedButtonInfo = topAlignedButtonInfo;

            if (recyclerView)
            {
                RecyclerView = RecyclerViewFactory.Create(context, onRowSelected, uiFeatures);
                return;
            }
            if (scrollView)
            {
                ScrollView = ScrollViewFactory.CreateNested(context, uiFeatures: uiFeatures);
            }
        }

        /// <summary>
        /// IndexPath selection plus a top-aligned button, with no UI features.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, Action<IndexPath> onRowIndexPathSelected, ButtonInfo topAlignedButtonInfo)
            : this(context, recyclerView, scrollView, backgroundColor, uiFeatures: null, onRowIndexPathSelected: onRowIndexPathSelected, topAlignedButtonInfo: topAlignedButtonInfo)
        {
        }
        /// <summary>
        /// Same recyclerView-before-scrollView choice as the other flag constructors, with the
        /// button info stored for OnCreateView.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, UIFeature[] uiFeatures, Action<IndexPath> onRowIndexPathSelected, ButtonInfo topAlignedButtonInfo)
        {
            _backgroundColor = backgroundColor;
            _topAlignedButtonInfo = topAlignedButtonInfo;

            if (recyclerView)
            {
                RecyclerView = RecyclerViewFactory.Create(context, onRowIndexPathSelected, uiFeatures);
                return;
            }
            if (scrollView)
            {
                ScrollView = ScrollViewFactory.CreateNested(context, uiFeatures: uiFeatures);
            }
        }

        /// <summary>
        /// Adds a form tile that OnCreateView places above the recycler view, with no selection
        /// callback.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, FormListItemTileConfiguration topAlignedForm)
            : this(context, recyclerView, scrollView, backgroundColor, uiFeatures: null, onRowSelected: null, topAlignedForm: topAlignedForm)
        {
        }
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, UIFeature[] uiFeatures, FormListItemTileConfiguration topAlignedForm)
            : this(context, recyclerView, scrollView, backgroundColor, uiFeatures, onRowSelected: null, topAlignedForm: topAlignedForm)
        {
        }
        /// <summary>
        /// The form configuration is kept for OnCreateView, where the FormListItemTileView is built
        /// and exposed through TopAlignedForm.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, UIFeature[] uiFeatures, Action<int> onRowSelected, FormListItemTileConfiguration topAlignedForm)
        {
            _backgroundColor = backgroundColor;
            _topAlignedFormConfig = topAlignedForm;

            if (recyclerView)
            {
                RecyclerView = RecyclerViewFactory.Create(context, onRowSelected, uiFeatures);
                return;
            }
            if (scrollView)
            {
                ScrollView = ScrollViewFactory.CreateNested(context, uiFeatures: uiFeatures);
            }
        }

        /// <summary>
        /// IndexPath selection plus a top-aligned form, with no UI features.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, Action<IndexPath> onRowIndexPathSelected, FormListItemTileConfiguration topAlignedForm)
            : this(context, recyclerView, scrollView, backgroundColor, uiFeatures: null, onRowIndexPathSelected: onRowIndexPathSelected, topAlignedForm: topAlignedForm)
        {
        }
        /// <summary>
        /// Stores the form configuration; if the scrollView flag is chosen instead, the form is
        /// never shown, because only the recycler branch of OnCreateView reads it.
        /// </summary>
        FootballFlexibleContentFragment(Context context, bool recyclerView, bool scrollView, Color backgroundColor, UIFeature[] uiFeatures, Action<IndexPath> onRowIndexPathSelected, FormListItemTileConfiguration topAlignedForm)
        {
            _backgroundColor = backgroundColor;
            _topAlignedFormConfig = topAlignedForm;

            if (recyclerView)
            {
                RecyclerView = RecyclerViewFactory.Create(context, onRowIndexPathSelected, uiFeatures);
                return;
            }
            if (scrollView)
            {
                ScrollView = ScrollViewFactory.CreateNested(context, uiFeatures: uiFeatures);
            }
        }
        #endregion
        #region recycler view with headers
        /// <summary>
        /// Sectioned-list variant: it has no recyclerView or scrollView flags and always builds a
        /// recycler view with collapsible section headers.
        /// </summary>
        FootballFlexibleContentFragment(Context context, Color backgroundColor, Action<IndexPath> onRowIndexPathSelected, Action<int> onSectionHeaderCollapseToggled)
            : this(context, backgroundColor, uiFeatures: null, onRowIndexPathSelected: onRowIndexPathSelected, onSectionHeaderCollapseToggled: onSectionHeaderCollapseToggled)
        {
        }

        /// <summary>
        /// onSectionHeaderCollapseToggled receives an int, which the factory uses for header
        /// collapse toggling, next to the IndexPath row callback.
        /// </summary>
        FootballFlexibleContentFragment(Context context, Color backgroundColor, UIFeature[] uiFeatures, Action<IndexPath> onRowIndexPathSelected, Action<int> onSectionHeaderCollapseToggled)
        {
            _backgroundColor = backgroundColor;

            RecyclerView = RecyclerViewFactory.Create(context, onRowIndexPathSelected, onSectionHeaderCollapseToggled, uiFeatures);
        }

        /// <summary>
        /// Sectioned list with a top-aligned button and no UI features.
        /// </summary>
        FootballFlexibleContentFragment(Context context, Color backgroundColor, Action<IndexPath> onRowIndexPathSelected, Action<int> onSectionHeaderCollapseToggled, ButtonInfo topAlignedButtonInfo)
            : this(context, backgroundColor, uiFeatures: null, onRowIndexPathSelected: onRowIndexPathSelected, onSectionHeaderCollapseToggled: onSectionHeaderCollapseToggled, topAlignedButtonInfo: topAlignedButtonInfo)
        {
        }

        /// <summary>
        /// Like the sectioned constructor above, and also stores the button info so OnCreateView
        /// adds the button above the list.
        /// </summary>
        FootballFlexibleContentFragment(Context context, Color backgroundColor, UIFeature[] uiFeatures, Action<IndexPath> onRowIndexPathSelected, Action<int> onSectionHeaderCollapseToggled, ButtonInfo topAlignedButtonInfo)
        {
            _backgroundColor = backgroundColor;
            _topAlignedButtonInfo = topAlignedButtonInfo;

            RecyclerView = RecyclerViewFactory.Create(context, onRowIndexPathSelected, onSectionHeaderCollapseToggled, uiFeatures);
        }
        #endregion
        #region web view
        /// <summary>
        /// Builds both the web view and the nested scroll view that will hold it; OnCreateView
        /// recognises web-view mode by both being non-null, and this constructor never sets
        /// RecyclerView.
        /// </summary>
        FootballFlexibleContentFragment(Context context, Color backgroundColor, UIFeature[] uiFeatures, Action<SSWebView> webViewReady)
        {
            _backgroundColor = backgroundColor;
            _webViewReady = webViewReady;

            WebView = new SSWebView(context);
            ScrollView = ScrollViewFactory.CreateNested(context, uiFeatures: uiFeatures);
        }
        #endregion
        #endregion
        #region static recycler view factory
        /// <summary>
        /// Every recycler factory passes true/false flags, or uses a header constructor, so the
        /// fragment always owns a recycler view. The out parameter returns that same instance for
        /// the caller to populate.
        /// </summary>
        public static FootballFlexibleContentFragment CreateRecyclerViewFragment(Context context, UIFeature[] uiFeatures, Action<int> rowSelected, out RecyclerViewExtended recyclerView)
        {
            // With uiFeatures and an Action<int> given by position, this resolves to the
            // int-callback constructor, with the standard gray background.
            var fragment = new FootballFlexibleContentFragment(context, true, false, StyleManager.AppColor.BackgroundGray.Color, uiFeatures, rowSelected);

            recyclerView = fragment.RecyclerView;

            return fragment;
        }

        /// <summary>
        /// The same as the previous factory, but rows report an IndexPath.
        /// </summary>
        public static FootballFlexibleContentFragment CreateRecyclerViewFragment(Context context, UIFeature[] uiFeatures, Action<IndexPath> rowIndexPathSelected, out RecyclerViewExtended recyclerView)
        {
            var fragment = new FootballFlexibleContentFragment(context, true, false, StyleManager.AppColor.BackgroundGray.Color, uiFeatures, rowIndexPathSelected);

            recyclerView = fragment.RecyclerView;

            return fragment;
        }

        /// <summary>
        /// The only recycler factory that lets the caller choose the background color instead of
        /// gray.
        /// </summary>
        public static FootballFlexibleContentFragment CreateRecyclerViewFragment(Context context, Color backgroundColor, UIFeature[] uiFeatures, Action<IndexPath> rowIndexPathSelected, out RecyclerViewExtended recyclerView)
        {
            var fragment = new FootballFlexibleContentFragment(context, true, false, backgroundColor, uiFeatures, rowIndexPathSelected);

            recyclerView = fragment.RecyclerView;

            return fragment;
        }

        /// <summary>
        /// Builds a sectioned list with collapsible headers, no UI features and a gray background.
        /// </summary>
        public static FootballFlexibleContentFragment CreateRecyclerViewFragment(Context context, Action<IndexPath> onRowIndexPathSelected, Action<int> onSectionHeaderCollapseToggled, out RecyclerViewExtended recyclerView)
        {
            var fragment = new FootballFlexibleContentFragment(context, StyleManager.AppColor.BackgroundGray.Color, onRowIndexPathSelected, onSectionHeaderCollapseToggled);
            
            recyclerView = fragment.RecyclerView;

            return fragment;
        }

        /// <summary>
        /// A sectioned list with collapsible headers, UI features passed through.
        /// </summary>
        public static FootballFlexibleContentFragment CreateRecyclerViewFragment(Context context, UIFeature[] uiFeatures, Action<IndexPath> onRowIndexPathSelected, Action<int> onSectionHeaderCollapseToggled, out RecyclerViewExtended recyclerView)
        {
            var fragment = new FootballFlexibleContentFragment(context, StyleManager.AppColor.BackgroundGray.Color, uiFeatures, onRowIndexPathSelected, onSectionHeaderCollapseToggled);

            recyclerView = fragment.RecyclerView;

            return fragment;
        }

        /// <summary>
        /// Int row callback plus a top-aligned button, which is built later in OnCreateView.
        /// </summary>
        public static FootballFlexibleContentFragment CreateRecyclerViewFragment(Context context, ButtonInfo buttonInfo, UIFeature[] uiFeatures, Action<int> rowSelected, out RecyclerViewExtended recyclerView)
        {
            var fragment = new FootballFlexibleContentFragment(context, true, false, StyleManager.AppColor.BackgroundGray.Color, uiFeatures, rowSelected, buttonInfo);

            recyclerView = fragment.RecyclerView;

            return fragment;
        }

        /// <summary>
        /// IndexPath row callback plus a top-aligned button.
        /// </summary>
        public static FootballFlexibleContentFragment CreateRecyclerViewFragment(Context context, ButtonInfo buttonInfo, UIFeature[] uiFeatures, Action<IndexPath> rowIndexPathSelected, out RecyclerViewExtended recyclerView)
        {
            var fragment = new FootballFlexibleContentFragment(context, true, false, StyleManager.AppColor.BackgroundGray.Color, uiFeatures, rowIndexPathSelected, buttonInfo);
            
            recyclerView = fragment.RecyclerView;

            return fragment;
        }

        /// <summary>
        /// A sectioned list with collapsible headers and a top-aligned button.
        /// </summary>
        public static FootballFlexibleContentFragment CreateRecyclerViewFragment(Context context, ButtonInfo buttonInfo, UIFeature[] uiFeatures, Action<IndexPath> onRowIndexPathSelected, Action<int> onSectionHeaderCollapseToggled, out RecyclerViewExtended recyclerView)
        {
            var fragment = new FootballFlexibleContentFragment(context, StyleManager.AppColor.BackgroundGray.Color, uiFeatures, onRowIndexPathSelected, onSectionHeaderCollapseToggled, buttonInfo);

            recyclerView = fragment.RecyclerView;

            return fragment;
        }

        /// <summary>
        /// IndexPath callback plus a top-aligned form; after OnCreateView runs, the caller can
        /// reach the form through TopAlignedForm.
        /// </summary>
        public static FootballFlexibleContentFragment CreateRecyclerViewFragment(Context context, FormListItemTileConfiguration formItemConfiguration, UIFeature[] uiFeatures, Action<IndexPath> rowIndexPathSelected, out RecyclerViewExtended recyclerView)
        {
            var fragment = new FootballFlexibleContentFragment(context, true, false, StyleManager.AppColor.BackgroundGray.Color, uiFeatures, rowIndexPathSelected, formItemConfiguration);

            recyclerView = fragment.RecyclerView;

            return fragment;
        }
        #endregion
        #region static scroll view factory
        /// <summary>
        /// Scroll-view factories pass recyclerView false and scrollView true, so the constructor
        /// always builds the nested scroll view.
        /// </summary>
        public static FootballFlexibleContentFragment CreateScrollViewFragment(Context context, Color backgroundColor)
        {
            return new FootballFlexibleContentFragment(context, false, true, backgroundColor);
        }

        /// <summary>
        /// Defaults the background to the standard gray.
        /// </summary>
        public static FootballFlexibleContentFragment CreateScrollViewFragment(Context context)
        {
            var color = StyleManager.AppColor.BackgroundGray.Color;
            return new FootballFlexibleContentFragment(context, false, true, color);
        }

        /// <summary>
        /// Returns the nested scroll view through the out parameter so the caller can add content
        /// to it directly.
        /// </summary>
        public static FootballFlexibleContentFragment CreateScrollViewFragment(Context context, Color backgroundColor, out NestedScrollViewExtended scrollView)
        {
            var fragment = new FootballFlexibleContentFragment(context, false, true, backgroundColor);

            scrollView = fragment.ScrollView;

            return fragment;
        }

        /// <summary>
        /// Gray background, with the scroll view returned through the out parameter.
        /// </summary>
        public static FootballFlexibleContentFragment CreateScrollViewFragment(Context context, out NestedScrollViewExtended scrollView)
        {
            var fragment = new FootballFlexibleContentFragment(context, false, true, StyleManager.AppColor.BackgroundGray.Color);

            scrollView = fragment.ScrollView;

            return fragment;
        }

        /// <summary>
        /// Passes the UI features on to the nested scroll view factory.
        /// </summary>
        public static FootballFlexibleContentFragment CreateScrollViewFragment(Context context, Color backgroundColor, UIFeature[] uiFeatures)
        {
            return new FootballFlexibleContentFragment(context, false, true, backgroundColor, uiFeatures);
        }

        /// <summary>
        /// UI features with the default gray background.
        /// </summary>
        public static FootballFlexibleContentFragment CreateScrollViewFragment(Context context, UIFeature[] uiFeatures)
        {
            return new FootballFlexibleContentFragment(context, false, true, StyleManager.AppColor.BackgroundGray.Color, uiFeatures);
        }

        /// <summary>
        /// Caller's color and UI features, with the scroll view returned through the out parameter.
        /// </summary>
        public static FootballFlexibleContentFragment CreateScrollViewFragment(Context context, Color backgroundColor, UIFeature[] uiFeatures, out NestedScrollViewExtended scrollView)
        {
            var fragment = new FootballFlexibleContentFragment(context, false, true, backgroundColor, uiFeatures);

            scrollView = fragment.ScrollView;

            return fragment;
        }

        /// <summary>
        /// Gray background and UI features, with the scroll view returned through the out
        /// parameter.
        /// </summary>
        public static FootballFlexibleContentFragment CreateScrollViewFragment(Context context, UIFeature[] uiFeatures, out NestedScrollViewExtended scrollView)
        {
            var fragment = new FootballFlexibleContentFragment(context, false, true, StyleManager.AppColor.BackgroundGray.Color, uiFeatures);

            scrollView = fragment.ScrollView;

            return fragment;
        }
        #endregion
        #region static web view factory
        /// <summary>
        /// The only path to web-view mode. webViewReady fires during OnCreateView, not here, so the
        /// caller must not expect the callback before the fragment's view is created.
        /// </summary>
        public static FootballFlexibleContentFragment CreateWebViewFragment(Context context, Color backgroundColor, UIFeature[] uiFeatures, Action<SSWebView> webViewReady)
        {
            return new FootballFlexibleContentFragment(context, backgroundColor, uiFeatures, webViewReady);
        }
        #endregion
        #region override
        /// <summary>
        /// Puts the views built by the constructor into the inflated layout. The checks run in
        /// order: recycler view first, then web view plus scroll view, then plain scroll view, and
        /// the first one that matches is used.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment framework attaches the returned view to
            // the container itself.
            View view = inflater.Inflate(Resource.Layout.Fragment_FootballFlexibleContent_Base, container, false);

            RelativeLayout content = view.FindViewById<RelativeLayout>(Resource.Id.FootballBaseFragment_content);

            // The background color covers the whole content area, including any part the child
            // views leave uncovered.
            content.SetBackgroundColor(_backgroundColor);
            #region recycler view
            if (RecyclerView != null)
            {
                // Stays null when neither a button nor a form is configured, and then the recycler
                // view fills the whole content area.
                ViewGroup topAligned = null;
                // The top margin for the recycler view when it sits under a top-aligned view: 5
                // units by default, reduced to 2 under a button.
                int fillTo5unitTopMargin = 5.Px();

                // The button takes precedence over the form through else-if, although the
                // constructors never set both.
                if (_topAlignedButtonInfo != null)
                {
                    // The icon sits at the right of the button, 16 units in size, and the button's
                    // action comes straight from the ButtonInfo.
                    ButtonConfiguration buttonConfig = new ButtonConfiguration()
                    .SetText(_topAlignedButtonInfo.Text)
                    .SetIconBundleResource(_topAlignedButtonInfo.IconResource)
                    .SetIconIconAlignment(Alignment.Right | Alignment.HCenter | Alignment.VCenter)
                    .SetIconSize(16.Px())
                    .SetAction(_topAlignedButtonInfo.Action)
                    .SetStyle(ButtonConfiguration.ColorStyle.White)
                    .SetSize(SizeCategory.Normal)
                    .SetAlignment(Alignment.HCenter)
                    .SetSideMargin(20.Px());

                    _topAlignedButton = ButtonFactory.CreateButton(Context, buttonConfig);

                    content.AddView(_topAlignedButton);
                    // The ID lets RelativeLayout rules refer to the button; it differs from the
                    // recycler view's ID, which is int.MaxValue - 1.
                    _topAlignedButton.Id = int.MaxValue;
                    // Pinned to the top of the parent, with a height taken from the style's
                    // top-aligned filter button dimension and 20 units of margin on each side.
                    _topAlignedButton.SetRelativeLayoutParameters(LP.MatchParent, StyleManager.Dimension.FilterButtonHeight.ListTopAligned, new Margins(20.Px(), 0, 20.Px(), 0), new LayoutRuleInfo(LayoutRules.AlignParentTop));

                    // Item1 is the background color and Item2 the text color for the white style.
                    // Both are reused because the label and the background are drawn again below.
                    var colors = ButtonFactory.GetButtonColorStyle(buttonConfig);
                    var buttonBackgroundColor = colors.Item1;
                    var buttonTextColor = colors.Item2;

                    // Clears the label the factory set and rebuilds it as attributed text in the
                    // body font and the style's text color. A space is appended after the caption.
                    _topAlignedButton.Label.ResetAll();
                    _topAlignedButton.Label.AddAttributedText($"{_topAlignedButtonInfo.Text} ", StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, buttonTextColor);
                    _topAlignedButton.Label.RenderAttributedText();
                    _topAlignedButton.SetRoundedBackground(buttonBackgroundColor, StyleManager.CornerRadius.CardView);

                    // Under a button the gap shrinks from 5 to 2 units.
                    fillTo5unitTopMargin = 2.Px();
                    topAligned = _topAlignedButton;
                }
                else if (_topAlignedFormConfig != null)
                {
                    // Built here rather than in the constructor because it needs the attached
                    // fragment's Context; from here on TopAlignedForm returns it.
                    _topAlignedForm = new FormListItemTileView(Context, _topAlignedFormConfig);
                    _topAlignedForm.Id = int.MaxValue;
                    // Marks the form as a standalone tile rather than a list row.
                    _topAlignedForm.IsInList = false;

                    content.AddView(_topAlignedForm);
                    // A white rounded background with the list-cell corner radius, inset by the
                    // tile outer padding on both sides.
                    _topAlignedForm.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.CornerRadius.ListCell);
                    _topAlignedForm.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent,
                        new Margins(StyleManager.Dimension.TileOuterPadding, 0, StyleManager.Dimension.TileOuterPadding, 0),
                        new LayoutRuleInfo(LayoutRules.AlignParentTop));

                    topAligned = _topAlignedForm;
                }

                // Given an ID one below the top-aligned view's, so both can be referenced in the
                // same RelativeLayout.
                RecyclerView.Id = int.MaxValue - 1;
                // The list is added fully transparent; nothing in this class raises its alpha
                // again.
                RecyclerView.Alpha = 0;
                content.AddView(RecyclerView);

                if (topAligned == null)
                {
                    RecyclerView.FillLayout();
                }
                else
                {
                    // Positions the list below the top-aligned view, separated by the margin
                    // chosen above.
                    RecyclerView.FillLayout(topAligned, fillTo5unitTopMargin);
                }
            }
            #endregion
            #region web view
            else if (WebView != null && ScrollView != null)
            {
                // No RecyclerView exists in this mode, so int.MaxValue does not clash with another
                // sibling.
                ScrollView.Id = int.MaxValue;

                content.AddView(ScrollView);
                ScrollView.FillLayout();
                // The bottom fill uses the fragment background so the area below the content
                // matches it.
                ScrollView.UpdateBottomFill(_backgroundColor);

                // Scrolling is turned off so the outer nested scroll view scrolls the whole page.
                WebView.ScrollEnabled = false;
                // Starts at 1 unit tall; the real height comes from the HtmlDimensionsChanged
                // handler below.
                WebView.SetLinearLayoutParameters(LP.MatchParent, 1.Px());
                
                ScrollView.AddStackedSubview(WebView);

                // Local function that captures WebView and ScrollView. Each time the page reports
                // new dimensions, it resizes the web view to the full HTML height.
                void WebView_HtmlDimensionsChanged(object sender, HtmlDimensions e)
                {
                    var height = e.TotalHeight;

                    WebView.SetLinearLayoutParameters(LP.MatchParent, height);
                    
                    // Fades the scroll view in only while it is not yet fully opaque, so later
                    // size changes do not trigger another fade.
                    if(ScrollView.Alpha < 1)
                    {
                        ScrollView.FadeAlphaTo(1);
                    }

                }

                // Subscribed before the ready callback runs, so a page loaded from that callback
                // still resizes the view. Every OnCreateView call adds one more subscription.
                WebView.HtmlDimensionsChanged += WebView_HtmlDimensionsChanged;
                // Null-conditional: a web-view fragment created with a null callback still shows
                // an empty web view.
                _webViewReady?.Invoke(WebView);
            }
            #endregion
            #region scroll view
            else if (ScrollView != null)
            {
                ScrollView.Id = int.MaxValue;
                // Added fully transparent; nothing in this class fades this scroll view in.
                ScrollView.Alpha = 0;

                content.AddView(ScrollView);

                ScrollView.FillLayout();
                ScrollView.UpdateBottomFill(_backgroundColor);
            }
            #endregion

            // Returns the inflated root, which now holds whichever content view this fragment was
            // built with.
            return view;
        }
        #endregion

        /// <summary>
        /// Development-only trace that logs the size and alpha of the first content view found, in
        /// the order recycler, scroll, web. It calls itself again after each 1000 ms delay.
        /// </summary>
        async void DebugTrace()
        {
            // The flag is checked on every pass, so clearing it ends the loop at the next tick.
            if (!Global.IsDevDebug)
            {
                return;
            }
            if (RecyclerView != null)
            {
                System.SSLogger.Log($"RecyclerView W:{RecyclerView.Width} H:{RecyclerView.Height} A:{RecyclerView.Alpha}");
            }
            else if (ScrollView != null)
            {
                System.SSLogger.Log($"ScrollView W:{ScrollView.Width} H:{ScrollView.Height} A:{ScrollView.Alpha}");
            }
            else if (WebView != null)
            {
                System.SSLogger.Log($"WebView W:{WebView.Width} H:{WebView.Height} A:{WebView.Alpha}");
            }

            await Task.Delay(1000);
            // The recursive call is not awaited, and each pass starts a fresh async void chain, so
            // the loop never builds up a deep stack.
            DebugTrace();
        }

        /* fields and properties for above layout options */
        #region property specific fields
        ButtonInfo _topAlignedButtonInfo = null;
        /// <summary>
        /// Created in OnCreateView only when button info is present; it holds the button whose
        /// label and background are redrawn there.
        /// </summary>
        FDKButton _topAlignedButton = null;
        /// <summary>
        /// Set only by the form constructors; OnCreateView reads it when no button info is set.
        /// </summary>
        FormListItemTileConfiguration _topAlignedFormConfig = null;
        /// <summary>
        /// The tile view built from the form configuration, returned by TopAlignedForm once
        /// OnCreateView has run.
        /// </summary>
        FormListItemTileView _topAlignedForm = null;
        #endregion
    }
}
