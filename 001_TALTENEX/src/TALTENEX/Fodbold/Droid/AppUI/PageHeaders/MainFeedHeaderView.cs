/*
 * Builds the main feed's header from three parts: a centred title row with a greeting label and a
 * tappable profile picture, a horizontally scrolling strip of person activities with a filter
 * button and a filter notice, and a livescore strip. InitContent creates the title row and then
 * asks each strip to build itself. It calls SetupRX last. The subscriptions in
 * SetupRXValueObservables then rerun UpdateTitle and the two Init methods whenever the view model
 * or the message bus reports a change. Each Init method creates its strip when items appear, only
 * refreshes the adapter while the strip exists, and tears the strip down when its list becomes
 * empty.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using Color = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor;
using TextAlignment = Android.Views.TextAlignment;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class MainFeedHeaderView : EntityModuleView
    {
        /// <summary>
        /// Holds the provider id that the ViewModel property uses to look up the view model on
        /// every access.
        /// </summary>
        private readonly PageHeaderConfiguration _configuration;
        private RecyclerViewExtended _personActivityRecyclerView;
        private RecyclerViewExtended _liveMatchesRecyclerView;
        private RelativeLayout _livescoreContainer;
        private SSConstraintLayout _titleViewContainer;
        private SSConstraintLayout _personActivityContainer;
        private SSConstraintLayout _filterButton;
        private FDKCircularImageView _profileImageView;
        private ImageView _filterIcon;
        private FDKLabel _userTitleLabel;
        private FDKLabel _filterText;
        /// <summary>
        /// These two flags make sure each adapter gets exactly one ItemClick handler. The teardown
        /// paths reset them, so a rebuilt strip's new adapter gets its own handler.
        /// </summary>
        private bool _didSubscribePersonActivityClicks;
        private bool _didSubscribeLiveMatchClicks;
        
        /// <summary>
        /// The view model is fetched from the provider each time rather than cached. The cast
        /// throws if the provider returns an object of another type.
        /// </summary>
        private MainFeedViewModel ViewModel =>
            (MainFeedViewModel)ViewModelProvider.Instance
                .Get(_configuration.UnderlyingViewModelProviderId);
        
        public MainFeedHeaderView(Context context, PageHeaderConfiguration configuration) : base(context)
        {
            _configuration = configuration;
            ShowTopLogo = false;
        }

        /// <summary>
        /// Each subscription goes into valueObservables. Each one is marshalled with ObserveOn to
        /// the SynchronizationContext that is current when this method runs, so the view updates
        /// run on that context.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            // Null titles are filtered out, so UpdateTitle never writes a null title into the
            // labels.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ViewTitle)
                .Where(x => x != null).ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => UpdateTitle()));

            // The PersonActivities change only acts as a trigger. InitPersonActivityRecyclerView
            // actually reads PersonActivityListItemModels.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PersonActivities)
                .Where(x => x != null).ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => InitPersonActivityRecyclerView()));
            
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.LiveMatches)
                .Where(x => x != null).ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => InitLiveMatchesRecyclerView()));
            
            // The boolean payload is ignored. The greeting is rebuilt from the first word of the
            // local person's first name. For example, "Ab Cd" is split on spaces into ["Ab",
            // "Cd"], and "Ab" goes into the title.
            valueObservables.Add(MessageBus.Current.Listen<bool>("DidFinishUpdatingUserSuccessfully")
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(b => { ViewModel.ViewTitle = $"Velkommen {AuthorizationUtils.LocalPerson.FirstName.Split(' ').FirstOrDefault()}"; UpdateTitle(); }));
            
            // The payload is ignored. UpdateTitle reloads both the title text and the profile
            // image, so a new picture shows up.
            valueObservables.Add(MessageBus.Current.Listen<bool>("DidUpdateUserAccountProfileImage")
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(b => UpdateTitle()));
            
            valueObservables.Add(MessageBus.Current.Listen<bool>("CheckUserComplete")
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(b => UpdateTitle()));
            
            // Null values are dropped, so a null leaves the current filter state as it is. The
            // null checks are needed because the filter icon and notice exist only while the
            // activities strip is built. Showing the notice grows the container from 225 to 245
            // px, which makes room for the text under the 210 px strip. Hiding it shrinks the
            // container back.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.FilterIsActive)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    if (x.IsTrue())
                    {
                        _filterIcon?.SetImageReference(new ImageReference("Filter_Filled_80",ImageReference.ReferenceType.EmbeddedResource, Color.White.ColorInfo));
                        if (_filterText != null)
                        {
                            _filterText.Hidden(false);
                            _personActivityContainer.SetLinearLayoutParameters(Screen.Width, 245.Px());
                        }
                    }
                    else if (x.IsFalse())
                    {
                        _filterIcon?.SetImageReference(new ImageReference("Filter_80",ImageReference.ReferenceType.EmbeddedResource, Color.White.ColorInfo));
                        if (_filterText != null)
                        {
                            _filterText.Hidden(true);
                            _personActivityContainer.SetLinearLayoutParameters(Screen.Width, 225.Px());
                        }
                    }
                }));
        }
        
        protected override void InitContent()
        {
            // Both the view and its content view are made transparent, so whatever lies behind the
            // header shows through.
            SetBackgroundColor(Color.Transparent.Color);
            ContentView.SetBackgroundColor(Color.Transparent.Color);

            _titleViewContainer = new SSConstraintLayout(Context);
            HeaderView.Add(_titleViewContainer);

            // ViewTitle must already be non-null here, or Length throws. Titles longer than 20
            // characters get the ListSectionHeader size; a 21-character title gets it, and a
            // 20-character one keeps H5.
            _userTitleLabel = LabelFactory.Create(Context, StyleManager.AppFont.Bold(), ViewModel.ViewTitle.Length > 20 ? StyleManager.AppFont.ListSectionHeader.Size : StyleManager.AppFont.H5.Size,
                false);
            _userTitleLabel.SetTextColor(Color.White.Color);
            _userTitleLabel.TextAlignment = TextAlignment.Center;
            _userTitleLabel.Alpha = 1;
            _titleViewContainer.Add(_userTitleLabel);
            
            _profileImageView =
                new FDKCircularImageView(Context, StyleManager.Dimension.Images.PersonList);
            _profileImageView.SetBackgroundColor(Color.Transparent.Color);
            _profileImageView.BorderColor = (int)Color.White.Color;
            _profileImageView.BorderWidth = 1.Px();
            // Tapping the profile picture opens the settings menu picker through
            // HandleProfileImageViewClick.
            _profileImageView
                .Click += HandleProfileImageViewClick;
            _titleViewContainer.Add(_profileImageView);   
            
            // The label sits left of the picture with the inner spacing between them, and is as
            // tall as the picture. Its maximum width subtracts the picture, that spacing and four
            // tile paddings from the screen width, which keeps long titles from pushing the
            // picture off screen. The container wraps the pair and is centred, so the pair is
            // centred as a unit.
            ANLayoutConstraints.Activate(
                _userTitleLabel.ConstrainLeft(),
                _userTitleLabel.ConstrainRightToLeft(_profileImageView, StyleManager.Dimension.FormControlInnerSpacing),
                _userTitleLabel.ConstrainTop(),
                _userTitleLabel.ConstrainHeight(_profileImageView.Size),
                _userTitleLabel.ConstrainMaxWidth(Screen.Width - 4 * StyleManager.Dimension.TileOuterPadding - _profileImageView.Size - StyleManager.Dimension.FormControlInnerSpacing),
                _profileImageView.ConstrainLeftToRight(_userTitleLabel, StyleManager.Dimension.FormControlInnerSpacing),
                _profileImageView.ConstrainCenterY(_userTitleLabel),
                _profileImageView.ConstrainSize(_profileImageView.Size),
                _titleViewContainer.ConstrainCenterX(),
                _titleViewContainer.ConstrainCenterY(),
                _titleViewContainer.ConstrainWrap());
            
            // Only one title is visible at a time. Logged-in users see the greeting row; everyone
            // else sees the plain TitleLabel. Both stay in the layout and are switched by alpha
            // alone.
            if (AuthorizationUtils.IsUserLoggedIn())
            {
                TitleLabel.SetAlpha(0f);
                _titleViewContainer.SetAlpha(1f);
            }
            else
            {
                _titleViewContainer.SetAlpha(0f);
                TitleLabel.SetAlpha(1f);
            }

            StackView.AddSpacerView(StyleManager.Dimension.FormControlInnerPadding);
            
            // These calls cover data that is already loaded when the header is built. Later
            // changes arrive through the subscriptions.
            InitPersonActivityRecyclerView();
            InitLiveMatchesRecyclerView();
            
            // This runs last, after every control that UpdateTitle and the filter handler touch
            // has been created.
            SetupRX();
        }

        /// <summary>
        /// There are four cases. With items and no strip, the strip is built. With items and an
        /// existing strip, the adapter is only refreshed. With no items and an existing strip,
        /// every related control is disposed. With no items and no strip, nothing happens.
        /// </summary>
        private void InitPersonActivityRecyclerView()
        {
            if (ViewModel.PersonActivityListItemModels.Count > 0 && _personActivityRecyclerView == null)
            {
                // StackView stops clipping its children, so content may draw past their bounds.
                // The filter button is placed 15 px above the container's top.
                StackView.SetClipChildren(false);
                _personActivityContainer = new SSConstraintLayout(Context);
                
                // The container is inserted at fixed position 2 in StackView. The livescore
                // container, by contrast, is appended to the end.
                StackView.InsertSubview(_personActivityContainer, 2);
                _personActivityContainer.SetLinearLayoutParameters(Screen.Width, 225.Px());

                // The first callback is empty. The second records a horizontal scroll under the
                // strip's Identifier and does nothing if the view model is null.
                _personActivityRecyclerView =
                    RecyclerViewFactory.CreateHorizontalPeeking(Context, StyleManager.Dimension.TileOuterPadding,
                        StyleManager.Dimension.PageHeaderSideMargin, Screen.Width, index =>
                        {
    
                        }, index => ViewModel?.RecordUXCamHorizontalScroll(_personActivityRecyclerView.Identifier));
                    
                // Side padding combined with ClipToPadding(false) insets the first tile while
                // still letting scrolled tiles draw into the padding, right up to the screen
                // edges.
                _personActivityRecyclerView.SetPadding(StyleManager.Dimension.PageHeaderSideMargin, 0, StyleManager.Dimension.PageHeaderSideMargin, 0);
                _personActivityRecyclerView.SetClipToPadding(false);
                
                _personActivityContainer.AddViewWithId(_personActivityRecyclerView);
                
                ANLayoutConstraints.Activate(
                    _personActivityRecyclerView.ConstrainTop(),
                    _personActivityRecyclerView.ConstrainFillWidth(),
                    _personActivityRecyclerView.ConstrainHeight(210.Px())
                );
                
                // The adapter is filled before the strip fades in, so it never appears empty.
                UpdateActivitiesTiles();
                _personActivityRecyclerView.FadeTo(1f);
                
                _filterButton = new SSConstraintLayout(Context);
                _filterButton.SetRoundedBackground(StyleManager.AppColor.CtaRed.Color, StyleManager.AppColor.White.Color, 2.Px(), 20.Px());
                // The picker's outcome comes back through the FilterIsActive subscription, which
                // swaps the icon and shows or hides the notice.
                _filterButton.Click += (s, e) => ViewModel.OpenFilterPicker();
                _personActivityContainer.AddViewWithId(_filterButton);
                    
                _filterIcon = new ImageView(Context);
                _filterIcon.SetImageReference(new ImageReference("Filter_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.White.ColorInfo));
                _filterButton.AddViewWithId(_filterIcon);
                    
                // The button is a 40 px square, 5 px from the left and 15 px above the container's
                // top. The 16 px icon is centred inside it.
                ANLayoutConstraints.Activate(
                    _filterButton.ConstrainSize(40.Px()),
                    _filterButton.ConstrainLeft(5.Px()),
                    _filterButton.ConstrainTop(-15.Px()),
                    _filterIcon.ConstrainCenter(),
                    _filterIcon.ConstrainSize(16.Px()));
                
                // The notice starts hidden and sits 5 px below the strip, inset 20 px on each
                // side. The FilterIsActive handler toggles it.
                _filterText = LabelFactory.Create(Context,StyleManager.AppFont.Italic(), StyleManager.AppFont.Body.Size, GravityFlags.CenterHorizontal);
                _filterText.Text = "Aktivitetsbåndet er filtreret";
                _filterText.SetTextColor(StyleManager.AppColor.White.Color);
                _personActivityContainer.AddViewWithId(_filterText);
                _filterText.Hidden(true);
                
                ANLayoutConstraints.Activate(
                    _filterText.ConstrainFillWidth(20.Px()),
                    _filterText.ConstrainWrapHeight(),
                    _filterText.ConstrainTopToBottom(_personActivityRecyclerView, 5.Px()));
            }
            else if (ViewModel.PersonActivityListItemModels.Count > 0)
            {
                UpdateActivitiesTiles();
            }
            else if (ViewModel.PersonActivityListItemModels.Count == 0 && _personActivityRecyclerView != null)
            {
                // Each control is removed, disposed and set to null, so the next non-empty list
                // takes the build branch again. Resetting the flag lets the new adapter receive a
                // click handler.
                _personActivityContainer?.RemoveFromSuperview();
                _personActivityContainer?.Dispose();
                _personActivityContainer = null;
                _personActivityRecyclerView?.RemoveFromSuperview();
                _personActivityRecyclerView?.Dispose();
                _personActivityRecyclerView = null;
                _filterButton?.RemoveFromSuperview();
                _filterButton?.Dispose();
                _filterButton = null;
                _filterIcon?.RemoveFromSuperview();
                _filterIcon?.Dispose();
                _filterIcon = null;
                _filterText?.RemoveFromSuperview();
                _filterText?.Dispose();
                _filterText = null;
                _didSubscribePersonActivityClicks = false;

            }
        }
        
        /// <summary>
        /// This has the same four cases as the activities strip. Here the container field, not the
        /// recycler, decides whether the strip exists.
        /// </summary>
        private void InitLiveMatchesRecyclerView()
        {
            if (ViewModel.LiveMatchListItemsModels.Count > 0 && _livescoreContainer == null)
            {
                _livescoreContainer = new RelativeLayout(Context);
                _livescoreContainer.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);
                StackView.Add(_livescoreContainer);
                
                var liveScoreTextLabel = LabelFactory.Create(Context, StyleManager.AppFont.H5.Font, 18f);
                liveScoreTextLabel.SetTextColor(Color.White.Color);
                liveScoreTextLabel.Text = "LIVESCORE";
                liveScoreTextLabel.Id = NextControlId();
                _livescoreContainer.Add(liveScoreTextLabel);
                liveScoreTextLabel.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileOuterPadding, StyleManager.Dimension.TileFeedMargin, 0, 0));
                
                // This is a 10 px spacer between the heading and the strip. Every child gets an id
                // from NextControlId because the RelativeLayout Below rules refer to siblings by
                // id.
                var fakeView = new LinearLayout(Context);
                fakeView.SetRelativeLayoutParameters(LP.MatchParent, 10.Px(), new LayoutRuleInfo(LayoutRules.Below, liveScoreTextLabel.Id));
                fakeView.Id = NextControlId();
                _livescoreContainer.Add(fakeView);
                
                _liveMatchesRecyclerView =
                    RecyclerViewFactory.CreateHorizontalPeeking(Context, StyleManager.Dimension.TileOuterPadding,
                        100.Px(), Screen.Width, index =>
                        {
    
                        }, index => ViewModel?.RecordUXCamHorizontalScroll(_liveMatchesRecyclerView.Identifier));
                    
                // The strip is 120 px tall and sits below the spacer, which places it under the
                // heading.
                _liveMatchesRecyclerView.SetRelativeLayoutParameters(LP.MatchParent, 120.Px(), new LayoutRuleInfo(LayoutRules.Below, fakeView.Id));
                _liveMatchesRecyclerView.Id = NextControlId();
                _livescoreContainer.Add(_liveMatchesRecyclerView);
                _liveMatchesRecyclerView.SetPadding(StyleManager.Dimension.PageHeaderSideMargin, 0, StyleManager.Dimension.PageHeaderSideMargin, 0);
                _liveMatchesRecyclerView.SetClipToPadding(false);
                
                UpdateLiveTiles();
                _liveMatchesRecyclerView.FadeTo(1f);
                _livescoreContainer.FadeTo(1f);
            }
            else if (ViewModel.LiveMatchListItemsModels.Count > 0)
            {
                UpdateLiveTiles();
            }
            else if (ViewModel.LiveMatchListItemsModels.Count == 0 && _livescoreContainer != null)
            {
                // Only the container is removed and disposed. The strip reference is cleared along
                // with it, and the flag is reset so a rebuilt adapter gets a fresh click handler.
                _livescoreContainer.SetLinearLayoutParameters(0, 0);
                _livescoreContainer?.RemoveFromSuperview();
                _livescoreContainer.Dispose();
                _livescoreContainer = null;
                _liveMatchesRecyclerView = null;
                _didSubscribeLiveMatchClicks = false;
            }
        }
        
        /// <summary>
        /// This overload is used by the Init methods and never changes the scroll position.
        /// </summary>
        private void UpdateActivitiesTiles()
        {
            UpdateActivitiesTiles(false);
        }
        
        /// <summary>
        /// Nothing happens if the strip is missing or its Source is not a
        /// FootballRecyclerViewAdapter. The item list is swapped and the whole data set is redrawn.
        /// </summary>
        private void UpdateActivitiesTiles(bool resetScrollPosition)
        {
            if (_personActivityRecyclerView != null)
            {
                (_personActivityRecyclerView.Source as FootballRecyclerViewAdapter)?.With(x =>
                {
                    x.Items = ViewModel.PersonActivityListItemModels;
                    
                    if (!_didSubscribePersonActivityClicks)
                    {
                        // The click handler looks up position s in the view model's current list
                        // at click time. Because of that, it stays correct after later list
                        // replacements without being attached again.
                        x.ItemClick += (item, s) =>
                            ViewModel.OnAssociatedListItemSelected(ViewModel.PersonActivityListItemModels[s]);
                            
                        _didSubscribePersonActivityClicks = true;
                    }
                    
                        
                    x.NotifyDataSetChanged();
                    // Scrolling back to the first tile happens only when the caller asks for it,
                    // after the adapter has been notified.
                    if (resetScrollPosition) _personActivityRecyclerView.ScrollToRow(0, true);
                });    
                
            }

        }
        
        private void UpdateLiveTiles()
        {
            UpdateLiveTiles(false);
        }
        
        private void UpdateLiveTiles(bool resetScrollPosition)
        {
            if (_liveMatchesRecyclerView != null)
            {
                (_liveMatchesRecyclerView.Source as FootballRecyclerViewAdapter)?.With(x =>
                {
                    // The live strip uses the same refresh steps as the activities strip, but with
                    // LiveMatchListItemsModels.
                    x.Items = ViewModel.LiveMatchListItemsModels;
                    
                    if (!_didSubscribeLiveMatchClicks)
                    {
                        x.ItemClick += (item, s) =>
                            ViewModel.OnAssociatedListItemSelected(ViewModel.LiveMatchListItemsModels[s]);
                            
                        _didSubscribeLiveMatchClicks = true;
                    }
                    
                    x.NotifyDataSetChanged();
                    if (resetScrollPosition) _liveMatchesRecyclerView.ScrollToRow(0, true);
                    
                });
            }
        }

        /// <summary>
        /// This is the public way to refresh both strips, live first and then activities,
        /// optionally returning each to its first tile. A strip that has not been built is skipped.
        /// </summary>
        public void UpdateMainFeedElements(bool resetScrollPosition)
        {
            UpdateLiveTiles(resetScrollPosition);
            UpdateActivitiesTiles(resetScrollPosition);
        }
        
        /// <summary>
        /// For a logged-in user, the greeting label and the profile picture are loaded; the picture
        /// comes from the local user's ProfileImage as a remote URL, with the dummy profile
        /// resource name as the third argument. Otherwise the greeting row is hidden and TitleLabel
        /// is cleared before the title is added, so repeated calls don't pile up text.
        /// </summary>
        private void UpdateTitle()
        {
            if (AuthorizationUtils.IsUserLoggedIn())
            {
                _userTitleLabel.Text = ViewModel.ViewTitle;
                var img = new ImageReference(AuthorizationUtils.LocalUser.ProfileImage, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName());
                _profileImageView.SetImageReference(img);
                // CenterCrop fills the circular frame even when the picture's aspect ratio
                // differs.
                _profileImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                TitleLabel.SetAlpha(0f);
                _titleViewContainer.SetAlpha(1f);
            }
            else
            {
                _titleViewContainer.SetAlpha(0f);
                TitleLabel.ResetAll();
                TitleLabel.AddAttributedText(ViewModel.ViewTitle, StyleManager.AppFont.H5.Font, StyleManager.AppFont.H5.Size, Color.White.Color);
                TitleLabel.RenderAttributedText();
                TitleLabel.SetAlpha(1f);
                TitleLabel.ConstrainCenterY();
            }
        }

        /// <summary>
        /// This handler is attached in InitContent and forwards profile-picture taps to the view
        /// model's settings menu picker.
        /// </summary>
        private void HandleProfileImageViewClick(object sender, EventArgs e)
        {
            ViewModel.PresentSettingsMenuPicker();
        }
    }
}
