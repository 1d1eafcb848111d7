/*
 * Builds a header view on a constraint layout from a rounded top strip, a background, a title, a
 * sponsor banner container with a spacing strip under it, and a content area that holds a custom
 * view. The constructor creates the children in a fixed order, records their constraints in the
 * default constraint set and then applies it. SetSponsorInfo creates a banner once and updates it
 * on later calls. The banner's load events can apply a pending custom-view visibility, and its
 * expand and collapse events resize the spacing strip. Activate, deactivate and terminate resume,
 * suspend and tear down the banner.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Sponsor;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.UI;
using Object = Java.Lang.Object;

namespace TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;

public class ContentViewHeader : SSConstraintLayout
{
    /// <summary>
    /// Assigned to Tag in the constructor; the interpolated constant evaluates to
    /// "ContentViewHeader_ViewTag".
    /// </summary>
    public const string ViewTag = $"{nameof(ContentViewHeader)}_ViewTag";
    private FrameLayout _topView;
    private FrameLayout _backgroundView;
    private BannerView2 _bannerView;
    /// <summary>
    /// Strip below the sponsor container whose height the banner events animate between 0 and 5 px.
    /// </summary>
    private FrameLayout SponserSpacingView;
    /// <summary>
    /// Both this flag and _hasCustomView must be true before a banner load or load failure applies
    /// ShouldDisplayCustomView.
    /// </summary>
    private bool _customViewMarkedForVisibilityChange;
    private bool _hasCustomView;
    private ViewGroup _customView;

    public FDKLabel TitleLabel { get; private set; }

    protected float TitleLabelTextSize => StyleManager.AppFont.H2.Size;
    protected float TitleLabelCollapsedTextSize => StyleManager.AppFont.H4.Size;
    protected FrameLayout SponsorViewContainer { get; private set; }
    protected FrameLayout ContentView { get; private set; }

    public Color BackgroundColor
    {
        // The getter reads only _backgroundView, while the setter also repaints the top strip.
        get => _backgroundView.GetBackgroundColor();
        set
        {
            // The top strip gets a rounded drawable with CornerRadius for the first two corner
            // arguments and zero for the last two, filled with the same color as the background
            // below it.
            if (_topView != null)
                _topView.Background =
                    AlreTor.BLL.CurrentPlatform.Factories.ShapeFactory.RoundedRect.CreateDrawable(value, CornerRadius,
                        CornerRadius, 0, 0);
            _backgroundView?.SetBackgroundColor(value);
        }
    }

    public static TALTENEX.Fodbold.BLL.TileIdentifier CellIdentifier = TALTENEX.Fodbold.BLL.TileIdentifier.ContentViewHeader;
    public bool? ShouldDisplayCustomView { get; set; }
    public static int DefaultHeight => 25.Px();

    /// <summary>
    /// Property initializers run before the constructor body, so InitTop sees the 25 px value.
    /// Changing this later does not resize the top strip; only the BackgroundColor setter reads the
    /// new value.
    /// </summary>
    public float CornerRadius { get; set; } = 25.Px();

    public bool IsStickable { get; set; } = true;

    public ContentViewHeader(Context context) : base(context)
    {
        // Set before InitView, so the tag is already present while the children are built.
        Tag = ViewTag;
        InitView();
    }

    public override void ActivateView()
    {
        base.ActivateView();
        _bannerView?.Resume();
    }

    public override void DeactivateView()
    {
        base.DeactivateView();
        _bannerView?.Suspend();
    }

    public override void TerminateView()
    {
        base.TerminateView();
        // Destroy, detach, dispose and then null the banner, so a later SetSponsorInfo call builds
        // a fresh banner instead of updating a disposed one.
        if (_bannerView != null)
        {
            _bannerView.Destroy();
            _bannerView.RemoveFromSuperview();
            _bannerView.Dispose();
            _bannerView = default;
        }

        if (SponsorViewContainer != null)
        {
            // dispose old content
            var fs = SponsorViewContainer.Children();
            SponsorViewContainer.RemoveAllViews();
            fs.ForEach(x => x.Dispose());
            fs.Clear();
        }
    }

    /// <summary>
    /// The order matters because later steps anchor to views made by earlier ones: the background
    /// and title attach to _topView, and the spacing strip and content attach to
    /// SponsorViewContainer. The virtual Init methods run from the base constructor, so overrides
    /// execute before a derived constructor body.
    /// </summary>
    private void InitView()
    {
        InitTop();
        InitBackground();
        InitTitle();
        InitSponsorViewContainer();
        InitContent();
        ApplyDefaultConstraintSet();
    }

    private void InitTop()
    {
        _topView = new FrameLayout(Context);
        AddViewWithId(_topView);
        DefaultConstraintSet.With(cs =>
        {
            cs.ConstrainToParent(_topView, ConstraintAnchor.Top);
            cs.ConstrainFillWidth(_topView);
            // The top strip is as tall as the corner radius, for example 25 px by default, so the
            // rounded corners fill it exactly.
            cs.ConstrainHeight(_topView, (int)CornerRadius);
        });
    }

    private void InitBackground()
    {
        _backgroundView = new FrameLayout(Context);
        AddViewWithId(_backgroundView);
        DefaultConstraintSet.With(cs =>
        {
            cs.Constrain(_backgroundView, ConstraintAnchor.Top, _topView, ConstraintAnchor.Bottom);
            cs.ConstrainToParent(_backgroundView, ConstraintAnchor.Bottom);
            cs.ConstrainFillWidth(_backgroundView);
            // as the height is defined by the hierarchy of constrained elements the custom view height will be 0 in case of collapse
            cs.ConstrainHeight(_backgroundView, 0);
        });
    }

    protected virtual void InitTitle()
    {
        TitleLabel = LabelFactory.Create(Context, MontserratFontWeight.Bold, TitleLabelTextSize);
        TitleLabel.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
        TitleLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        AddViewWithId(TitleLabel);
        DefaultConstraintSet.With(cs =>
        {
            cs.Constrain(TitleLabel, ConstraintAnchor.Top, _topView, ConstraintAnchor.Bottom);
            cs.ConstrainFillWidth(TitleLabel, 15.Px());
            cs.ConstrainHeight(TitleLabel, 0);
        });
    }

    protected virtual void InitSponsorViewContainer()
    {
        SponsorViewContainer = new FrameLayout(Context);
        AddViewWithId(SponsorViewContainer);
        // _backgroundView already exists here, so the fill is its color at construction time.
        // Later BackgroundColor changes do not repaint this container; its 1 px gray border uses
        // the card corner radius.
        SponsorViewContainer.SetRoundedBackground(_backgroundView?.GetBackgroundColor() ?? StyleManager.AppColor.Transparent.Color, StyleManager.AppColor.BackgroundGray.Color, 1.Px(), StyleManager.CornerRadius.CardView);
        DefaultConstraintSet.With(cs =>
        {
            cs.Constrain(SponsorViewContainer, ConstraintAnchor.Top, _topView, ConstraintAnchor.Bottom);
            cs.ConstrainFillWidth(SponsorViewContainer, 20.Px());
            cs.ConstrainWrapHeight(SponsorViewContainer);
        });

        AddMarginToSponser();
    }

    private void AddMarginToSponser()
    {
        SponserSpacingView = new FrameLayout(Context);
        AddViewWithId(SponserSpacingView);
        DefaultConstraintSet.With(cs =>
        {
            cs.Constrain(SponserSpacingView, ConstraintAnchor.Top, SponsorViewContainer, ConstraintAnchor.Bottom);
            cs.ConstrainFillWidth(SponserSpacingView, 20.Px());
            // Starts at zero height; the banner's DidShow and IsExpanding events grow it to 5 px.
            cs.ConstrainHeight(SponserSpacingView, 0.Px());
        });
    }

    protected virtual void InitContent()
    {
        ContentView = new FrameLayout(Context);
        AddViewWithId(ContentView);
        DefaultConstraintSet.With(cs =>
        {
            // Content is anchored to the sponsor container's bottom, not to the spacing strip.
            cs.Constrain(ContentView, ConstraintAnchor.Top, SponsorViewContainer, ConstraintAnchor.Bottom);
            cs.ConstrainFillWidth(ContentView);
            cs.ConstrainWrapHeight(ContentView);
        });
    }

    /// <summary>
    /// The method logs the banner type and does nothing more unless sponsors should be shown and
    /// sponsorInfo is non-null. It returns whether a banner exists at all. A banner made on an
    /// earlier call still yields true even if the current call is skipped, and false means none was
    /// ever created.
    /// </summary>
    public bool SetSponsorInfo(SponsorInfo sponsorInfo)
    {
        System.SSLogger.Log($"ContentViewHeader -> SponsorInfo -> {sponsorInfo?.BannerType}");
        if (TALTENEX.Fodbold.BLL.DAL.SQLite.Entities.UserAccount.ShouldShowSponsor() && sponsorInfo != null)
        {
            if (_bannerView == null)
            {
                // Every branch passes 0.91f. LivescoreView and PoolMatchProgram pass the RowID
                // with "0", TeamMatchProgram passes the RowID with the ClubID, and every other
                // type passes the key-value pairs instead.
                switch (sponsorInfo?.BannerType)
                {
                    case SponsorBannerType.LivescoreView:
                    case SponsorBannerType.PoolMatchProgram:
                        _bannerView = new BannerView2(Context, sponsorInfo.BannerType, 0.91f, sponsorInfo.RowID.ToString(), "0");
                        break;
                    case SponsorBannerType.TeamMatchProgram:
                        _bannerView = new BannerView2(Context, sponsorInfo.BannerType, 0.91f, sponsorInfo.RowID.ToString(), sponsorInfo.ClubID.ToString());
                        break;
                    default:
                        _bannerView = new BannerView2(Context, sponsorInfo.BannerType, 0.91f, sponsorInfo.KeyValuePairs);
                        break;
                }

                // The banner is added to the container before its handlers and layout parameters
                // are set.
                SponsorViewContainer.Add(_bannerView);

                // We need to display change the visibility acording to the state of the adView after the BannerView fully loads the first ad
                _bannerView.Loaded += (s, o) => HandleBannerLoaded();
                _bannerView.LoadFailure += (s, o) => HandleBannerLoadFailure();
                // Expand and collapse our Sponser space with the adView to have a smooth effect
                _bannerView.ShouldCollapse += (s, o) => SponserSpacingView.AnimateHeight(0.Px(), 10, null);
                _bannerView.IsExpanding += (s, o) => SponserSpacingView.AnimateHeight(5.Px(), 10, null);
                _bannerView.DidShow += (s, o) => SponserSpacingView.AnimateHeight(5.Px(), 10, null);

                // The banner starts at match-parent width and zero height, so nothing shows until
                // its events expand it.
                _bannerView.SetFrameLayoutParameters(LP.MatchParent, 0);
                _bannerView.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.CornerRadius.CardView);
            }
            else
            {
                _bannerView.Update(sponsorInfo);
            }
        }
        return _bannerView != null;
    }

    private void HandleBannerLoaded()
    {
        // Some views (i.e. DiscussionOverviewView) might have no 'loaded' state
        // To prevent the overview from always collapsing we need to check if the view still waits for an UpdateVisibility call
        if (_hasCustomView && _customViewMarkedForVisibilityChange)
            UpdateCustomViewVisibility(ShouldDisplayCustomView ?? false);
    }

    private void HandleBannerLoadFailure()
    {
        // if load fails we  change the visibility (if we are waiting for an update)
        if (_hasCustomView && _customViewMarkedForVisibilityChange)
            UpdateCustomViewVisibility(ShouldDisplayCustomView ?? false);

        // The banner is collapsed whether or not a visibility update was pending.
        _bannerView.CollapseBanner();
    }

    /// <summary>
    /// Stacks the given view under the top strip with a 15 px inset, recording its constraints in
    /// the default constraint set like the Init methods do.
    /// </summary>
    public void AddSponserViewInside(ViewGroup view)
    {
        AddViewWithId(view);
        DefaultConstraintSet.With(cs =>
        {
            cs.Constrain(view, ConstraintAnchor.Top, _topView, ConstraintAnchor.Bottom);
            cs.ConstrainFillWidth(view, 15.Px());
            cs.ConstrainHeight(view, 0);
        });
    }

    /// <summary>
    /// Places a SponsorFeedTopView centered on the top strip's top edge, with a 25 px gray
    /// container rounded on the first two corner arguments directly below it. The constraints are
    /// activated directly instead of going through the default set.
    /// </summary>
    public void AddSponserViewInside()
    {
        var headerView = new SponsorFeedTopView(Context);
        AddViewWithId(headerView);
        var containerView = new FrameLayout(Context);
        containerView.Background = AlreTor.BLL.CurrentPlatform.Factories.ShapeFactory.RoundedRect
            .CreateDrawable(
                StyleManager.AppColor.BackgroundGray.Color,
                25.Px(), 25.Px(),
                0, 0);
        AddViewWithId(containerView);
        Activate(
            headerView.Constrain(ConstraintAnchor.Top, _topView, ConstraintAnchor.Top),
            headerView.ConstrainCenterX(),
            headerView.ConstrainWrapWidth(),
            headerView.ConstrainHeight(0));
        Activate(
            containerView.Constrain(ConstraintAnchor.Top, headerView, ConstraintAnchor.Bottom),
            containerView.ConstrainCenterX(),
            containerView.ConstrainFillWidth(),
            containerView.ConstrainHeight(25.Px()));
    }

    public void AddCustomView(ViewGroup view) => AddCustomView(view, Margins.Empty);

    /// <summary>
    /// Only the latest view is tracked in _customView, but each call adds another child to
    /// ContentView. A view reporting an IntrinsicHeight of 120 gets a fixed height of 120, while
    /// zero or a non-IBaseView gets wrap-content height.
    /// </summary>
    public void AddCustomView(ViewGroup view, Margins margins)
    {
        _customView = view;
        ContentView.Add(view);
        if (view is IBaseView baseView && baseView.IntrinsicHeight > 0)
            view.SetFrameLayoutParameters(LP.MatchParent, baseView.IntrinsicHeight, margins);
        else
            view.SetFrameLayoutParameters(LP.MatchParent, LP.WrapContent, margins);
        _hasCustomView = true;
        // Marks the view as wanted so that a later banner load event keeps it visible.
        ShouldDisplayCustomView = true;
    }

    public void UpdateCustomViewVisibility(bool visible)
    {
        // A null custom view is skipped. The pending flag is still cleared, so later banner events
        // do not apply visibility again.
        _customView?.VisibleOrGone(visible);
        _customViewMarkedForVisibilityChange = false;
    }
}
