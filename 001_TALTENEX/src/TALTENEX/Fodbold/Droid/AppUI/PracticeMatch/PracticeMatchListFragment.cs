/*
 * Shows one practice-match wish list, Approved or Pending, as a pager child page, together with
 * the tile view that renders each wish. The fragment's constructor creates a list view model for
 * the given type and attaches the parent's refresh action. ViewDidLoad adds a recycler view whose
 * taps write the selected index path into the view model, and then starts the subscriptions. The
 * tile builds its layout once in InitTile: team names and a time label sit on top, and a details
 * stack sits below, filled by InitDetails with stadium text and a status label. UpdateTile then
 * fills these views from a PracticeMatchWish each time the tile is bound.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.PracticeMatch;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Utilities;
using Orientation = Android.Widget.Orientation;
using ControlConfiguration = TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.Droid.AppUI.PracticeMatch
{
    public class PracticeMatchListFragment:FragmentBase, IViewFor<PracticeMatchListViewModel>

    {
        public new PracticeMatchListViewModel ViewModel
        {
            get => (PracticeMatchListViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PracticeMatchListViewModel)value;
        }

        /// <summary>
        /// The refresh action is stored on the view model so that the list can trigger a reload in
        /// the parent page.
        /// </summary>
        public PracticeMatchListFragment(PracticeMatchListType listType, int userId, decimal personId, Action onListRefresTriggered)
        {
            // Marks the page as a pager child instead of a standalone page.
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

            // Subscriptions stay in place when the page disappears, so a hidden pager page keeps
            // them while the parent pushes wishes into it.
            UnsubscribeValueObservablesOnDisappear = false;

            UIFeatures = new[]
            {
                UIFeature.SectionedListView
            };

            ViewModel = new PracticeMatchListViewModel(listType)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
            ViewModel.OnListRefreshTriggered = onListRefresTriggered;
        }

        /// <summary>
        /// Creates no view model; only the parameterized constructor sets one up.
        /// </summary>
        public PracticeMatchListFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The recycler view is created before SetupRX, so the subscriptions run against
            // existing views.
            InitView();
            SetupRX();
        }

        private void InitView()
        {
            // A tap on a row stores its index path in the view model; selection handling happens
            // there.
            RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath =>
            {
                ViewModel.SelectedListIndexPath = indexPath;
            }, UIFeatures);
        }
    }

    /// <summary>
    /// Renders a wish as a rounded card with a date column on the left. The card shows home and
    /// away names with a right-aligned time on top, and stadium text and an approval status below.
    /// </summary>
    public class PracticeMatchListItemTileView:ListItemTileView
    {
        protected LinearLayout DetailsViewStack;
        private Team.TeamMatchupView _teamMatchupView;
        private Controls.FDK.FDKLabel _timeLabel;
        private LinearLayout _iconsStackView;
        private Controls.TwoColumnTextContainerView _detailsView;
        private Controls.StatusLabel _statusLabel;
        private Controls.ColorLabel _colorLabel;
        private ImageView _icon;

        /// <summary>
        /// All four detail fonts share the list-item subtitle size and differ only in weight.
        /// </summary>
        protected Typeface DetailLightFont = StyleManager.AppFont.Light();
        protected float DetailLightFontSize = StyleManager.AppFont.ListItemSubtitle.Size;

        protected Typeface DetailRegularFont = StyleManager.AppFont.Regular();
        protected float DetailRegularFontSize = StyleManager.AppFont.ListItemSubtitle.Size;

        protected Typeface DetailMediumFont = StyleManager.AppFont.Medium();
        protected float DetailMediumFontSize = StyleManager.AppFont.ListItemSubtitle.Size;

        protected Typeface DetailSemiBoldFont = StyleManager.AppFont.SemiBold();
        protected float DetailSemiBoldFontSize = StyleManager.AppFont.ListItemSubtitle.Size;

        /// <summary>
        /// Fixed width reserved for the time label; UpdateTime switches between this width and
        /// zero.
        /// </summary>
        private int _timeLabelWidth = 45.Px();

        public PracticeMatchListItemTileView(Android.Content.Context context,
            ControlConfiguration.ListItemTileConfiguration configuration) : base(context,
            configuration)
        {

        }

        protected override void InitTile()
        {
            // Enables the left-side date view, which InitDateView builds later in this method.
            Configuration.RenderLeftSideDateView = true;
            
            this.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            CellViewCornerRadius = 10.Px();
            
            // The cell background color is taken from the configuration only when one is present.
            if (Configuration != null)
                UnderlyingCellBackgroundColor = Configuration.CellBackgroundColor.NativeColor();

            _teamMatchupView = new Team.TeamMatchupView(Context);
            // A logo size of 0 makes the matchup view show only the team names.
            _teamMatchupView.TeamLogoSize = 0;
            ContentView.Add((_teamMatchupView));
            _teamMatchupView.Build();

            _timeLabel = new Controls.FDK.FDKLabel(Context, DetailSemiBoldFont);
            _timeLabel.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
            _timeLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            ContentView.Add(_timeLabel);

            DetailsViewStack = new LinearLayout(Context);
            DetailsViewStack.Orientation = Orientation.Vertical;
            DetailsViewStack.SetSpacing(10.Px());
            ContentView.Add(DetailsViewStack);

            // The matchup view stretches from the left margin to the time label's left edge. The
            // time label keeps a fixed width at the right margin, and the details stack spans the
            // full width below the matchup.
            ANLayoutConstraints.Activate(
                _teamMatchupView.ConstrainTop(StyleManager.Dimension.TileCompactMargin),
                _teamMatchupView.ConstrainLeft(StyleManager.Dimension.TileCompactMargin),
                _teamMatchupView.ConstrainRightToLeft(_timeLabel),
                _teamMatchupView.ConstrainWrapHeight(),

                _timeLabel.ConstrainTop(StyleManager.Dimension.TileCompactMargin),
                _timeLabel.ConstrainRight(StyleManager.Dimension.TileCompactMargin),
                _timeLabel.ConstrainWidth(_timeLabelWidth),
                _timeLabel.ConstrainWrapHeight(),
                
                DetailsViewStack.ConstrainTopToBottom(_teamMatchupView, StyleManager.Dimension.TileCompactMargin),
                DetailsViewStack.ConstrainLeft(StyleManager.Dimension.TileCompactMargin),
                DetailsViewStack.ConstrainRight(StyleManager.Dimension.TileCompactMargin),
                DetailsViewStack.ConstrainWrapHeight()
            );

            // The date view and the details are built after the main constraints. InitDetails is
            // virtual so that subclasses can replace the details area.
            InitDateView();
            InitDetails();
        }

        protected virtual void InitDetails()
        {
            // The container holds the stadium text on the left and the status label on the right.
            var detailContainerLayout = new SSConstraintLayout(Context);
            detailContainerLayout.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            DetailsViewStack.Add(detailContainerLayout);

            DetailsViewStack.AddSpacerView(0);
            
            // The status label starts with a "-" placeholder and the negative style until
            // UpdateTile sets the real status.
            _statusLabel = new Controls.StatusLabel(Context, "-", Controls.StatusLabel.LabelStyle.Negative);
            detailContainerLayout.Add(_statusLabel);
            _statusLabel.Build();

            _detailsView = new Controls.TwoColumnTextContainerView(Context, 1.0f, 0.0f, false, false);
            detailContainerLayout.Add(_detailsView);
            
            // The stadium text takes whatever width is left after the status label, which is
            // wrapped to its content at the right edge.
            ANLayoutConstraints.Activate(
                _detailsView.ConstrainTop(),
                _detailsView.ConstrainLeft(),
                _detailsView.ConstrainRightToLeft(_statusLabel),
                _detailsView.ConstrainWrapHeight(),
                
                _statusLabel.ConstrainTop(),
                _statusLabel.ConstrainRight(),
                _statusLabel.ConstrainWrapWidth(),
                _statusLabel.ConstrainWrapHeight()
            );
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);
            
            // The cast throws if the bound data is not a PracticeMatchWish.
            var model = (PracticeMatchWish)data;

            // Null day names or day numbers are shown as empty text.
            UpdateDateView(
                model.MatchDate.GetDanishDayName(true) ?? "", 
                model.MatchDate.GetDisplayDayNumber() ?? "",
                Configuration?.DateViewTextColor.NativeColor());
            
            // The team logos are passed as null, which matches the zero logo size set in InitTile.
            _teamMatchupView.UpdateTeams(model.HomeTeamName, null, model.AwayTeamName, null);
            _timeLabel.Text = model.MatchTime.ToHHMMDisplay();

            // The stadium is rendered as attributed text only when it has visible characters.
            // Otherwise the text is cleared, so that a reused tile does not keep an earlier
            // stadium.
            if (model.StadiumName.HasVisibleCharacters())
            {
                _detailsView.LeftTextView.ResetAll();
                _detailsView.LeftTextView.AddAttributedText(model.StadiumName, DetailRegularFont,  DetailRegularFontSize, TextColor);
                _detailsView.LeftTextView.RenderAttributedText();
            }
            else
                _detailsView.LeftTextView.Text = "";

            // The status text comes from the page view model. An approved wish gets the positive
            // style and any other wish the negative one.
            _statusLabel?.Update(PracticeMatchViewModel.GetWishItemStatusText(model), null,
                model.IsApproved ? Controls.StatusLabel.LabelStyle.Positive : Controls.StatusLabel.LabelStyle.Negative);

        }

        /// <summary>
        /// An empty or whitespace time collapses the label to width 0, and any visible time
        /// restores the reserved width. For example, "" gives 0, while "18:30" gives the 45-unit
        /// width.
        /// </summary>
        protected void UpdateTime(string time)
        {
            _timeLabel.Text = time;

            if (time.HasVisibleCharacters())
               ANLayoutConstraints.Activate(_timeLabel.ConstrainWidth(_timeLabelWidth));
            else
                ANLayoutConstraints.Activate(_timeLabel.ConstrainWidth(0));
            
        }
        
    }
}
