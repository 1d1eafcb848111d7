/*
 * Builds the main menu header: a circular profile image, a name label or login prompt, a profile
 * link with a chevron, and a club search bar. The constructor subscribes to message-bus topics
 * that clear the search text, hide the keyboard or refill the header. Search bar callbacks send
 * messages back to show or hide search results and the menu spinner. Child views exist only after
 * AddedToSuperview runs InitView and then FillView, so handlers that can fire earlier check fields
 * for null. A transparent overlay over the upper area sends taps to HandleProfileTap, which opens
 * the account page or login depending on login state.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using System;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.Menu
{
    /// <summary>
    /// Child views are fields so the message handlers, FillView and the tap handler can reach them
    /// after InitView creates them.
    /// </summary>
    public class MainMenuHeaderView : SSConstraintLayout
    {
        private FDKCircularImageView _profileImageView;
        private FDKLabel _headerInfoLabel;
        private FDKLabel _profileLinkText;
        private SearchBarView _searchBar;
        private FrameLayout _profileLinkOverlay;

        /// <summary>
        /// Invoked on every profile tap, before the navigation in HandleProfileTap starts.
        /// </summary>
        public Action OnProfileInfoTapped { get; set; }
        public EventHandler OnRequestDismissal;

        public MainMenuHeaderView(Context context) : base(context)
        {
            SetupRX();
        }

        protected override void SetupRX()
        {
            base.SetupRX();
            // ObserveOn captures SynchronizationContext.Current when SetupRX runs, so handlers run
            // on the constructing thread's context. The null-conditional covers a message that
            // arrives before InitView has created the search bar.
            ValueObservables.Add(MessageBus.Current.Listen<object>("DeleteAllText")
                .ObserveOn(global::System.Threading.SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    _searchBar?.DeleteAllText();
                }));
            ValueObservables.Add(MessageBus.Current.Listen<object>("DissmissSearchBarKeyboard")
                .ObserveOn(global::System.Threading.SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    if (_searchBar != null)
                        KeyboardUtils.OnScreenKeyboard.Hide(Context, _searchBar);
                }));
            // The bool payload is ignored. A non-null header label shows InitView has run;
            // FillView dereferences the labels and image view, so reloading earlier would throw.
            ValueObservables.Add(MessageBus.Current.Listen<bool>("ReloadMainMenu")
                .ObserveOn(global::System.Threading.SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    if (_headerInfoLabel != null)
                        Reload();
                }));
        }

        protected override void AddedToSuperview()
        {
            // InitView must run before FillView, because FillView writes into the views InitView
            // creates.
            InitView();
            FillView();
        }

        private void InitView()
        {
            this.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);

            _profileImageView = new FDKCircularImageView(Context, 50.Px());
            _profileImageView.BorderColor = (int)StyleManager.AppColor.White.Color;
            _profileImageView.BorderWidth = 1.Px();
            AddViewWithId(_profileImageView);

            AddBottomBarrier("bottom", 20.Px(), true, _profileImageView.Id);

            _headerInfoLabel = LabelFactory.Create(Context);
            _headerInfoLabel.SetLineSpacingMultiplier(1f);
            AddViewWithId(_headerInfoLabel);

            // The link text sits in its own wrap-sized container so the chevron can be anchored to
            // the container's right edge and follow the text width.
            var _profileLinkContainer = new SSConstraintLayout(Context);
            AddViewWithId(_profileLinkContainer);

            _profileLinkText = LabelFactory.Create(Context, GravityFlags.CenterVertical | GravityFlags.Left);
            _profileLinkText.Text = TXT.Get("go_to_the_profile_page");
            _profileLinkText.SetTextColor(StyleManager.AppColor.White.Color);
            _profileLinkContainer.AddViewWithId(_profileLinkText);

            var _chevron = new ImageView(Context);
            _chevron.SetImageResource(Resource.Drawable.Chevron_Right);
            // The chevron is added to this layout, not the container, because its constraints
            // reference the container as a sibling.
            AddViewWithId(_chevron);

            _profileLinkContainer.DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainWrap(_profileLinkText);
                cs.ConstrainCenter(_profileLinkText);
            });

            // Typing "ab" gives length 2: OnSearchStringChanged shows results and the spinner at
            // once, and the throttled callback later sends "ab" as "MainMenuSearch". Deleting back
            // to "a" hides the spinner.
            _searchBar = new SearchBarView(Context, SizeCategory.Normal, "Søg klub", true);
            _searchBar.SetBackgroundColor(StyleManager.AppColor.FromRGBA(26, 26, 26, 0.2f).ToColor());
            _searchBar.TextColor = StyleManager.AppColor.White.ColorInfo;
            _searchBar.HintTextColor = StyleManager.AppColor.White.ColorInfo;
            _searchBar.TextFont = StyleManager.AppFont.Body.Font;
            _searchBar.HintTextFont = StyleManager.AppFont.Body.Font;
            _searchBar.ViewModel.MinSearchStringLength = 2;
            _searchBar.ViewModel.SetThrottleDuration(1500);
            _searchBar.SetIcon(Resource.Drawable.sharpclear, StyleManager.AppColor.White.Color);
            // This drawable replaces the colour set above. The corner radius is half of
            // ActualHeight read at this point, so the ends are semicircular only when that matches
            // the drawn height.
            _searchBar.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.FromRGBA(26, 26, 26, 0.2f).ToColor(), (int)_searchBar.ActualHeight / 2);
            _searchBar.InputFieldEditingDidBegin = () =>
            {
                MessageBus.Current.SendMessage<object>(null, "MainMenuShowSearchResult");
                MessageBus.Current.SendMessage<object>(null, "HideMenuSpinner");
            };
            _searchBar.InputFieldEditingDidEnd = () =>
            {
                // An empty or whitespace-only field closes the keyboard. With visible text, the
                // keyboard stays open and only the spinner is hidden.
                if (!_searchBar.InputField.Text.HasVisibleCharacters())
                {
                    KeyboardUtils.OnScreenKeyboard.Hide(this.Context, _searchBar);
                }
                else
                {
                    MessageBus.Current.SendMessage<object>(null, "HideMenuSpinner");
                }
            };
            // Clearing all text hides the results and the keyboard together, undoing what
            // editing-did-begin showed.
            _searchBar.InputFieldDeleteAll = () =>
            {
                MessageBus.Current.SendMessage<object>(null, "HideSearchResult");
                KeyboardUtils.OnScreenKeyboard.Hide(this.Context, _searchBar);
            };
            _searchBar.ViewModel.OnThrottledSearchStringChanged = (text) =>
            {
                MessageBus.Current.SendMessage(text, "MainMenuSearch");
            };
            _searchBar.ViewModel.OnSearchStringChanged = (text) =>
            {
                // Spinner visibility follows the same threshold as MinSearchStringLength: a length
                // of 2 or more means a throttled search is expected.
                if (text.Length > 1)
                {
                    MessageBus.Current.SendMessage<object>(null, "MainMenuShowSearchResult");
                    MessageBus.Current.SendMessage<object>(null, "ShowMenuSpinner");
                }
                else
                {
                    MessageBus.Current.SendMessage<object>(null, "HideMenuSpinner");
                }
            };
            AddViewWithId(_searchBar);

            // Added after the other children so it lies above them and catches taps over the
            // image, label and link. Its bottom stops 10px above the search bar so the bar stays
            // tappable.
            _profileLinkOverlay = new FrameLayout(Context);
            _profileLinkOverlay.Click += (s, e) => HandleProfileTap();
            AddViewWithId(_profileLinkOverlay);

            var spacer = new SSConstraintLayout(this.Context);
            AddViewWithId(spacer);

            // Vertical order: image and label 20px from the top, link container 2px under the
            // label, search bar 15px under the link at 45px high, then a 15px spacer. Wrapping
            // this view's height makes the spacer act as bottom padding.
            DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainToParent(_searchBar, ConstraintAnchor.Left, 15.Px());
                cs.ConstrainToParent(_searchBar, ConstraintAnchor.Right, 15.Px());
                cs.Constrain(_searchBar, ConstraintAnchor.Top, _profileLinkContainer, ConstraintAnchor.Bottom, 15.Px());
                cs.ConstrainHeight(_searchBar, 45.Px());
                cs.Constrain(spacer, ConstraintAnchor.Top, _searchBar, ConstraintAnchor.Bottom);
                cs.ConstrainToParent(spacer, ConstraintAnchor.Left, 20.Px());
                cs.ConstrainToParent(spacer, ConstraintAnchor.Right, 20.Px());
                cs.ConstrainSize(spacer, 15.Px());
                cs.ConstrainToParent(_profileImageView, ConstraintAnchor.Left, 20.Px());
                cs.ConstrainToParent(_profileImageView, ConstraintAnchor.Top, 20.Px());
                // Size is the 50px diameter passed to the image view's constructor.
                cs.ConstrainSize(_profileImageView, _profileImageView.Size);
                cs.Constrain(_headerInfoLabel, ConstraintAnchor.Left, _profileImageView, ConstraintAnchor.Right, 10.Px());
                cs.ConstrainToParent(_headerInfoLabel, ConstraintAnchor.Top, 20.Px());
                cs.ConstrainToParent(_headerInfoLabel, ConstraintAnchor.Right, 15.Px());
                cs.ConstrainWrapHeight(_headerInfoLabel);
                cs.Constrain(_profileLinkContainer, ConstraintAnchor.Left, _headerInfoLabel, ConstraintAnchor.Left);
                cs.Constrain(_profileLinkContainer, ConstraintAnchor.Top, _headerInfoLabel, ConstraintAnchor.Bottom, 2.Px());
                cs.ConstrainHeight(_profileLinkContainer, 20.Px());
                cs.ConstrainWrapWidth(_profileLinkContainer);
                cs.Constrain(_chevron, ConstraintAnchor.Left, _profileLinkContainer, ConstraintAnchor.Right);
                // The chevron's bottom is aligned 3px from the link container's bottom, so it sits
                // near the text baseline.
                cs.Constrain(_chevron, ConstraintAnchor.Bottom, _profileLinkContainer, ConstraintAnchor.Bottom, 3f.Px());
                cs.ConstrainHeight(_chevron, 13.Px());
                cs.ConstrainWidth(_chevron, 13.Px());
                cs.ConstrainToParent(_profileLinkOverlay, ConstraintAnchor.Top);
                cs.ConstrainToParent(_profileLinkOverlay, ConstraintAnchor.Left);
                cs.ConstrainToParent(_profileLinkOverlay, ConstraintAnchor.Right);
                cs.Constrain(_profileLinkOverlay, ConstraintAnchor.Bottom, _searchBar, ConstraintAnchor.Top, 10.Px());
                cs.ConstrainWrapHeight(this);
                cs.ApplyTo(this);
            });
        }

        private void FillView()
        {
            // Each branch calls ResetAll before adding text, so repeated calls through Reload
            // replace the label instead of appending to it.
            if (AuthorizationUtils.IsUserLoggedIn())
            {
                var user = new PersonDTO()
                {
                    FirstName = AuthorizationUtils.LocalUser.FirstName,
                    LastName = AuthorizationUtils.LocalUser.LastName,
                    ImageUrl = AuthorizationUtils.LocalUser.ProfileImage
                };

                _headerInfoLabel.ResetAll();
                // The first and last name go on separate lines in uppercase, both in the same bold
                // 16-point white style.
                _headerInfoLabel.AddAttributedText(user.FirstName.ToUpper(), AppResources.GetFont(MontserratFontWeight.Bold), 16, StyleManager.AppColor.White.Color);
                _headerInfoLabel.AddAttributedNewLine();
                _headerInfoLabel.AddAttributedText(user.LastName.ToUpper(), AppResources.GetFont(MontserratFontWeight.Bold), 16, StyleManager.AppColor.White.Color);
                _headerInfoLabel.RenderAttributedText();

                // The image loads from the remote URL, with the named dummy resource given as the
                // fallback reference.
                _profileImageView.SetImageReference(new ImageReference(user.ImageUrl, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));
                _profileImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                _profileLinkText.Text = TXT.Get("go_to_the_profile_page");
            }
            else
            {
                _headerInfoLabel.ResetAll();
                _headerInfoLabel.AddAttributedText("LOG IND", AppResources.GetFont(MontserratFontWeight.Bold), 16, StyleManager.AppColor.White.Color);
                _headerInfoLabel.RenderAttributedText();
                _profileImageView.SetImageResource(Resource.Drawable.ic_profile_dummy_image);
                // Logged out, the view shows a fixed "LOG IND" label and the bundled dummy image,
                // and the link text switches to the login string.
                _profileLinkText.Text = TXT.Get("do_login");
            }
        }

        /// <summary>
        /// Public entry for refilling the header after login state changes. Call it only after the
        /// view was added to its parent, since FillView expects InitView's views.
        /// </summary>
        public void Reload()
        {
            FillView();
        }

        private void HandleProfileTap()
        {
            OnProfileInfoTapped?.Invoke();

            // Login state is checked at tap time, not taken from what FillView last rendered.
            if (AuthorizationUtils.IsUserLoggedIn())
            {
                new UserAccount.UserAccountFragment().Push();
            }
            else
            {
                UserAccount.LoginPresenter.Present(SSApplication.CurrentActivity, null);
            }
        }
    }
}
