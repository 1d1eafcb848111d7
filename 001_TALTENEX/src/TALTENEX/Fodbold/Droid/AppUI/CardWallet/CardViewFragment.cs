/*
 * Hosts one wallet card as a fragment: a front card view and an info view, both built by Delegate
 * for the card's DTO type, sit inside a flip view that shows one side at a time. In stacked mode
 * the card lives in a wallet list and switches between three stored constraint sets through
 * ShowStacked and ShowPreviewed. In display mode it covers the screen on a black background, grows
 * from the start frame to a rotated full-size card, and animates out again on close. Gestures and
 * transitions are reported through Action callbacks that carry the fragment's ID.
 * ViewModel.ViewMode, ViewModel.CardModel and the size properties must be set before OnCreateView,
 * because building the layout reads them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Views;
using WalletLib.BLL;
using WalletLib.BLL.Models;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.AccessCard;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard;
using AndroidX.Fragment.App;
using AndroidX.ConstraintLayout.Widget;
using View = Android.Views.View;
using AndroidX.Core.Content;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubAccessCard;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.CompanyCard;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.CoachLicense;
using TALTENEX.Fodbold.Droid.AppUI.CardWallet.RefereeIDCard;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
    public class CardViewFragment : FragmentBase, IViewFor<CardViewModel>
    {
        /// <summary>
        /// Keys under which RootLayout stores the three wallet-mode constraint sets; IsPreviewed
        /// compares the currently applied set against the expanded-active key.
        /// </summary>
        const string ConstraintsExpandedActiveState = "ConstraintsExpandedActiveState";
        const string ConstraintsExpandedInactiveState = "ConstraintsExpandedInactiveState";
        const string ConstraintsCollapsedState = "ConstraintsCollapsedState";
        /// <summary>
        /// Front and info views created by Delegate in InitWalletView or InitDisplayedView; the
        /// gesture controllers attach to them, so they must exist first.
        /// </summary>
        CardViewBase _cardView;
        CardInfoViewBase _cardInfoView;
        RelativeLayout _closeButton;
        /// <summary>
        /// 28.Pixels() in wallet mode and 16% of the screen width in display mode.
        /// </summary>
        int _closeButtonSize;
        /// <summary>
        /// Set only by the Rectangle constructor; ShowOpened uses it as the card's starting
        /// position and size before the open animation.
        /// </summary>
        Rectangle _startFrame;
        /// <summary>
        /// Created only in display mode, so ShowOpened and BeginCloseTransition rely on
        /// InitDisplayedView having run.
        /// </summary>
        FrameLayout _blackBackground;
        SSGestureController _mainCardGestureController;
        SSGestureController _infoCardGestureController;
        public CardViewModel ViewModel { get; set; }

        /// <summary>
        /// Explicit IViewFor implementation; the setter casts, so assigning anything other than a
        /// CardViewModel throws InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel

        {

            get => ViewModel;

            set => ViewModel = (CardViewModel)value;

        }

        /// <summary>
        /// Supplies the card-type-specific front and info views and decides whether a card may be
        /// flipped.
        /// </summary>
        public CardDelegate Delegate { get; set; } = new CardDelegate();

        /// <summary>
        /// Created in OnCreateView; members that read it, such as IsPreviewed and ShowStacked, need
        /// OnCreateView to have run.
        /// </summary>
        public SSFlipView<CardViewBase, CardViewBase> RootLayout { get; protected set; }

        public int CardIndex { get; set; }

        public bool IsLastCard { get; set; }

        public Action<string> OnDidBuild { get; set; }

        /// <summary>
        /// Each callback receives this fragment's ID so a container holding many cards can tell
        /// which one raised the event.
        /// </summary>
        public Action<string> OnCardTapped { get; set; }

        public Action<string> OnCardSwipedUp { get; set; }

        public Action<string> OnCardSwipedDown { get; set; }

        public Action<string, (PointF start, PointF end)> OnCardDragged { get; set; }

        public Action<string> OnCloseButtonTapped { get; set; }

        public Action<CardModel> OnProfileImageTapped { get; set; }

        public Action<string> OnCardSwipedLeft { get; set; }

        public Action<string> OnCardSwipedRight { get; set; }

        public Action<string> OnRequestDismissal { get; set; }

        public Action<string> OnWillBeginCloseTransition { get; set; }

        public Action<string> OnDidFinishOpenTransition { get; set; }

        public Action<string> OnDidFinishCloseTransition { get; set; }



        /// <summary>
        /// True only while the expanded-active set is applied; an expanded but inactive (dimmed)
        /// card returns false.
        /// </summary>
        public bool IsPreviewed => RootLayout.CurrentConstraintSet == ConstraintsExpandedActiveState;

        /// <summary>
        /// Set to false by ShowStacked and to the passed flag by ShowPreviewed.
        /// </summary>
        public bool IsActive { get; private set; } = false;

        public int CardWidth { get; set; }

        public int CardHeight { get; set; }

        public int CardBaseHeight { get; set; }

        public int CardPeekHeight { get; set; }

        /// <summary>
        /// Each card is pulled up over the previous one by this amount through a negative top
        /// margin, and the same amount is added to its height so the visible strip stays
        /// CardPeekHeight. With peek 80 and overlap 20 the root is 100 high with a top margin of
        /// -20.
        /// </summary>
        public int CardStackeOverlap { get; set; }

        public int CardPreviewTopSpacing { get; set; }

        public int CardPreviewBottomSpacing { get; set; }

        /// <summary>
        /// Added to the last card's collapsed height so its bottom clears the system navigation
        /// bar.
        /// </summary>
        public static int CardCollapsedExtraHeight => DisplayHelper.SharedInstance.SystemNavigationBarHeight;

        public CardViewBase CardView => _cardView;

        public CardViewBase CardInfoView => _cardInfoView;

        public SSGestureController MainGestureController => _mainCardGestureController;

        /// <summary>
        /// Root height used when a card is previewed as the active card.
        /// </summary>
        public int CardPreviewAvailableHeight { get; set; }

        /// <summary>
        /// Window coordinates of the card view's top-left corner, combined with the configured
        /// CardWidth and CardBaseHeight rather than the measured size.
        /// </summary>
        public Rectangle CardWindowFrame
        {
            get
            {
                var loc = new int[2];
                _cardView.GetLocationInWindow(loc);
                return new Rectangle(loc[0], loc[1], CardWidth, CardBaseHeight);
            }
        }
        /// <summary>
        /// Same as CardWindowFrame but in screen coordinates; the two differ by the window's own
        /// offset on the screen.
        /// </summary>
        public Rectangle CardScreenFrame
        {
            get
            {
                var loc = new int[2];
                _cardView.GetLocationOnScreen(loc);
                return new Rectangle(loc[0], loc[1], CardWidth, CardBaseHeight);
            }
        }

        /// <summary>
        /// Updated by the main gesture controller on every touch-down.
        /// </summary>
        public PointF TouchDownPoint { get; private set; }

        /// <summary>
        /// Alpha that ShowDimmed fades the whole root to when a previewed card is inactive.
        /// </summary>
        float _dimmedAlpha = .35f;

        /// <summary>
        /// Gives every instance a new GUID as its ID and a fresh view model whose ViewMode keeps
        /// the view model's default.
        /// </summary>
        public CardViewFragment() : base()
        {
            this.Mode = PageMode.View;
            ID = Guid.NewGuid().ToString();
            ViewModel = new CardViewModel();
        }

        /// <summary>
        /// Display-mode constructor: chains to the default one, so an ID is assigned, then replaces
        /// the view model again; CardModel has to be set on this new view model afterwards.
        /// </summary>
        public CardViewFragment(Rectangle startFrame) : this()
        {
            this.Mode = PageMode.View;
            ViewModel = new CardViewModel();
            ViewModel.ViewMode = CardViewMode.Display;
            ViewModel.IsFullScreen = true;
            // The start frame is moved up by 20.Pixels() before it is stored, which shifts the
            // first frame of the open animation upwards.
            startFrame.Y -= 20.Pixels();
            this._startFrame = startFrame;
        }

        /// <summary>
        /// Builds the root flip view, registers three empty constraint sets for later filling, and
        /// gives the root the collapsed height and negative margin before building the mode's
        /// content. FlipOnTouch is off, so the card only flips through BeginFlipTransition.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            RootLayout = new SSFlipView<CardViewBase, CardViewBase>(Activity, AlreTor.BLL.Orientation.Vertical, SSFlipView<CardViewBase, CardViewBase>.RectSide.Top)
            {
                Id = NextControlId()
            };
            RootLayout.AddConstraintSet(new SSConstraintSet(), CardViewFragment.ConstraintsCollapsedState);
            RootLayout.AddConstraintSet(new SSConstraintSet(), CardViewFragment.ConstraintsExpandedActiveState);
            RootLayout.AddConstraintSet(new SSConstraintSet(), CardViewFragment.ConstraintsExpandedInactiveState);
            RootLayout.LayoutParameters = new LinearLayout.LayoutParams(LP.MatchParent, CardPeekHeight + CardStackeOverlap);
            RootLayout.FlipOnTouch = false;
            // Lets children draw outside the root's bounds, which the overlapping stacked cards
            // depend on.
            RootLayout.SetClipChildren(false);
            ((RootLayout.LayoutParameters as LinearLayout.LayoutParams)).SetMargins(0, -CardStackeOverlap, 0, 0);
            // Only Stacked and Display build content; any other mode returns an empty root with no
            // card views or gesture controllers.
            switch (ViewModel.ViewMode)
            {
                case CardViewMode.Stacked:
                    InitWalletView();
                    InitMainCardGestureController();
                    InitInfoCardGestureController();
                    break;
                case CardViewMode.Display:
                    InitDisplayedView();
                    InitMainCardGestureController();
                    InitInfoCardGestureController();
                    break;
            }
            return RootLayout;
        }

        /// <summary>
        /// Picks the branch by the DTO's runtime type, checked in the order shown, and pushes the
        /// model into both views cast to the matching concrete view class. The views must be the
        /// classes Delegate created for that DTO type; an unmatched model type changes nothing.
        /// </summary>
        public void UpdateCardModel(CardModel cardModel)
        {
            if (cardModel is ACardDTO card)
            {
                (_cardView as AccessCardView).CardModel = card;
                (_cardInfoView as AccessCardInfoView).CardModel = card;
                return;
            }

            if (cardModel is ClubCardDTO ccard)
            {
                (_cardView as ClubCardView).CardModel = ccard;
                (_cardInfoView as ClubCardInfoView).CardModel = ccard;
                return;
            }

            if (cardModel is ClubAccessCardDTO cacard)
            {
                (_cardView as ClubAccessCardView).CardModel = cacard;
                (_cardInfoView as ClubAccessCardInfoView).CardModel = cacard;
                return;
            }

            if (cardModel is CompanyCardDTO companyCard)
            {
                (_cardView as CompanyCardView).CardModel = companyCard;
                (_cardInfoView as CompanyCardInfoView).CardModel = companyCard;
                return;
            }

            if (cardModel is RefereeCardDTO refereeCard)
            {
                (_cardView as RefereeIDCardView).CardModel = refereeCard;
                (_cardInfoView as RefereeIDCardInfoView).CardModel = refereeCard;
                return;
            }

            if (cardModel is CoachLicenseDTO coachLicense)
            {
                (_cardView as CoachLicenseCardView).CardModel = coachLicense;
                (_cardInfoView as CoachLicenseCardInfoView).CardModel = coachLicense;
            }
        }

        void InitWalletView()
        {
            // info view
            _cardInfoView = Delegate.GetCardInfoView(Activity, ViewModel.CardModel, CardWidth);
            // The info view is added before the card view, so the card view is drawn above it and
            // covers it while the two overlap; the close button, added last, lies on top of both.
            _cardInfoView.Id = NextControlId();
            _cardInfoView.LayoutParameters = new ConstraintLayout.LayoutParams(CardWidth, CardBaseHeight);
            _cardInfoView.ViewMode = CardViewMode.Stacked;
            RootLayout.AddView(_cardInfoView);
            // Build is called after AddView, so each view is already attached to the root when it
            // builds its content.
            _cardInfoView.Build();
            // card view
            _cardView = Delegate.GetCardView(Activity, ViewModel.CardModel, CardWidth);
            _cardView.Id = NextControlId();
            _cardView.LayoutParameters = new ConstraintLayout.LayoutParams(CardWidth, CardBaseHeight);
            _cardView.ViewMode = CardViewMode.Stacked;
            // Forwards the profile-image tap with the whole card model rather than the ID.
            _cardView.OnProfileImageTapped = () =>
            {
                OnProfileImageTapped?.Invoke(ViewModel.CardModel);
            };
            RootLayout.AddView(_cardView);
            _cardView.Build();
            _closeButtonSize = 28.Pixels();
            _closeButton = new RelativeLayout(Activity)
            {
                Id = NextControlId()
            };
            _closeButton.LayoutParameters = new ConstraintLayout.LayoutParams(_closeButtonSize, _closeButtonSize);
            RootLayout.AddView(_closeButton);
            _closeButton.Click += (s, e) =>
            {
                OnCloseButtonTapped?.Invoke(ID);
            };
            var closeButtonImage = new ImageView(Activity);
            closeButtonImage.SetImageResource(Resource.Mipmap.close);
            closeButtonImage.Alpha = .7f;
            closeButtonImage.Tint(StyleManager.AppColor.BackgroundGray.Color);
            _closeButton.AddView(closeButtonImage);
            closeButtonImage.FillLayout();

            // In the expanded-active set the info view's top sits CardBaseHeight minus this
            // overlap below the card's top, so its upper edge tucks under the card. With a base
            // height of 200 and an overlap of 20 it starts 180 below the card's top.
            var overlap = 20.Pixels();
            // collapsed            
            RootLayout.GetConstraintSet(ConstraintsCollapsedState).With(x =>
            {
                // Collapsed: the card fills the root's width from the top, with a fixed base
                // height.
                x.Connect(_cardView.Id, 3, 0, 3); // Root top > cardView top
                x.Connect(_cardView.Id, 6, 0, 6); // Root left > cardView left
                x.Connect(_cardView.Id, 7, 0, 7); // Root right < cardView right
                x.ConstrainHeight(_cardView.Id, CardBaseHeight);
                // The info view is aligned to the card's top with the same height, so it is hidden
                // behind the card.
                x.Connect(_cardInfoView.Id, 3, _cardView.Id, 3);
                x.Connect(_cardInfoView.Id, 6, 0, 6);
                x.Connect(_cardInfoView.Id, 7, 0, 7);
                x.ConstrainHeight(_cardInfoView.Id, CardBaseHeight);
                // Close button 25.Px() below the root's top and 10.Pixels() inside the card's end
                // edge.
                x.Connect(_closeButton.Id, 3, 0, 3, 25.Px());
                x.Connect(_closeButton.Id, 7, _cardView.Id, 7, 10.Pixels());
                x.ConstrainWidth(_closeButton.Id, _closeButtonSize);
                x.ConstrainHeight(_closeButton.Id, _closeButtonSize);
            });
            // expanded         
            RootLayout.GetConstraintSet(ConstraintsExpandedActiveState).With(x =>
            {
                // Expanded active: the card is pushed down by CardPreviewTopSpacing, leaving room
                // above it for the close button.
                x.Connect(_cardView.Id, 3, 0, 3, CardPreviewTopSpacing); // Root top > cardView top
                x.Connect(_cardView.Id, 6, 0, 6); // Root left > cardView left
                x.Connect(_cardView.Id, 7, 0, 7); // Root right < cardView right
                x.ConstrainHeight(_cardView.Id, CardBaseHeight);
                x.Connect(_cardInfoView.Id, 3, _cardView.Id, 3, CardBaseHeight - overlap);
                x.Connect(_cardInfoView.Id, 6, 0, 6);
                x.Connect(_cardInfoView.Id, 7, 0, 7);
                x.ConstrainHeight(_cardInfoView.Id, CardBaseHeight);
                x.Connect(_closeButton.Id, 3, 0, 3);
                x.Connect(_closeButton.Id, 7, _cardView.Id, 7, 10.Pixels());
                x.ConstrainWidth(_closeButton.Id, _closeButtonSize);
                x.ConstrainHeight(_closeButton.Id, _closeButtonSize);
            });
            // expanded
            RootLayout.GetConstraintSet(ConstraintsExpandedInactiveState).With(x =>
            {
                // Expanded inactive matches collapsed for the card and info view; only the close
                // button loses its 25.Px() top offset.
                x.Connect(_cardView.Id, 3, 0, 3); // Root top > cardView top
                x.Connect(_cardView.Id, 6, 0, 6); // Root left > cardView left
                x.Connect(_cardView.Id, 7, 0, 7); // Root right < cardView right
                x.ConstrainHeight(_cardView.Id, CardBaseHeight);
                x.Connect(_cardInfoView.Id, 3, _cardView.Id, 3);
                x.Connect(_cardInfoView.Id, 6, 0, 6);
                x.Connect(_cardInfoView.Id, 7, 0, 7);
                x.ConstrainHeight(_cardInfoView.Id, CardBaseHeight);
                x.Connect(_closeButton.Id, 3, 0, 3);
                x.Connect(_closeButton.Id, 7, _cardView.Id, 7, 10.Pixels());
                x.ConstrainWidth(_closeButton.Id, _closeButtonSize);
                x.ConstrainHeight(_closeButton.Id, _closeButtonSize);
            });
            // ShowStacked applies the collapsed set again and starts fades; the close button is
            // then forced to 0 so it starts hidden rather than fading out.
            RootLayout.ApplyConstraintSet(ConstraintsCollapsedState);
            ShowStacked();
            _closeButton.Alpha = 0;
        }

        void InitDisplayedView()
        {
            _blackBackground = new FrameLayout(Activity)
            {
                Id = NextControlId(),
                Alpha = 0
            };
            _blackBackground.SetBackgroundColor(StyleManager.AppColor.Black.Color);
            RootLayout.AddView(_blackBackground);
            _blackBackground.LayoutParameters = new ConstraintLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
            // flip view offset by 1
            RootLayout.FlippableViewsIndexOffset = 1;
            // The black background was added first, and the flippable-view offset skips it. The
            // info view starts gone and rotated 90 degrees to match the rotated card.
            _cardInfoView = Delegate.GetCardInfoView(Activity, ViewModel.CardModel, CardWidth);
            _cardInfoView.LayoutParameters = new ConstraintLayout.LayoutParams(CardWidth, CardBaseHeight);
            _cardInfoView.ViewMode = CardViewMode.Display;
            RootLayout.AddViewWithId(_cardInfoView);
            _cardInfoView.BuildDisplayed();
            _cardInfoView.Gone();
            _cardInfoView.Rotation = 90;
            _cardInfoView.OnFlipButtonTapped = () =>
            {
                BeginFlipTransition();
            };
            _cardView = Delegate.GetCardView(Activity, ViewModel.CardModel, CardWidth);
            _cardView.LayoutParameters = new ConstraintLayout.LayoutParams(CardWidth, CardBaseHeight);
            _cardView.ViewMode = CardViewMode.Display;
            // Starts transparent; BeginOpenTransition fades it in once it has been moved to full
            // size.
            _cardView.Alpha = 0;
            RootLayout.AddViewWithId(_cardView);
            _cardView.BuildDisplayed();
            _cardView.OnFlipButtonTapped = () =>
            {
                BeginFlipTransition();
            };
            // The button hit area is 16% of the screen width and its image 8%, centred vertically
            // against the right edge; the image's rounded background uses half the image size as
            // corner radius, rounded to an int.
            _closeButtonSize = Screen.Width.Percent(16);
            _closeButton = new RelativeLayout(Activity);
            _closeButton.LayoutParameters = new ConstraintLayout.LayoutParams(_closeButtonSize, _closeButtonSize);
            RootLayout.AddViewWithId(_closeButton);
            _closeButton.Click += (s, e) =>
            {
                BeginCloseTransition();
            };
            var buttonPadding = Screen.Width.Percent(8);
            var closeButtonImage = new ImageView(Activity);
            closeButtonImage.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.Black.Color, (buttonPadding / 2f).RoundedInt());
            closeButtonImage.SetImageDrawable(ContextCompat.GetDrawable(Activity, Resource.Mipmap.close).Tint(StyleManager.AppColor.Gray.Color));
            _closeButton.AddView(closeButtonImage);
            closeButtonImage.SetRelativeLayoutParameters(buttonPadding, buttonPadding,
                new LayoutRuleInfo(LayoutRules.CenterInParent), new LayoutRuleInfo(LayoutRules.AlignParentRight));
            // Starts the open animation; the close button stays at 0 until ShowCloseButton runs
            // after the transition.
            ShowOpened();
            _closeButton.Alpha = 0;
        }

        /// <summary>
        /// Returns the card to its collapsed strip. The last card also gets the navigation-bar
        /// height and one more overlap: with peek 80, overlap 20 and a 48 bar it is 80+20+48+20 =
        /// 168 high; other cards are 100.
        /// </summary>
        public void ShowStacked()
        {
            IsActive = false;
            var rootParams = (LinearLayout.LayoutParams)RootLayout.LayoutParameters;
            rootParams.Height = CardPeekHeight + CardStackeOverlap + ((IsLastCard ? CardCollapsedExtraHeight + CardStackeOverlap : 0));
            rootParams.TopMargin = -CardStackeOverlap;
            RootLayout.LayoutParameters = rootParams;
            // Applying a constraint set can reset view alpha; saving and restoring it lets the
            // fade-out start from the button's current value.
            var alpha = _closeButton.Alpha;
            RootLayout.ApplyConstraintSet(ConstraintsCollapsedState);
            _closeButton.Alpha = alpha;
            _cardInfoView?.FadeAlphaTo(0, 200);
            _closeButton.FadeAlphaTo(0);
            _cardView.HideExpandedContent();
            _cardView.ShowCollapsedContent();
        }

        public void ShowPreviewed()
        {
            ShowPreviewed(true);
        }

        /// <summary>
        /// Active: the root takes CardPreviewAvailableHeight, uses the expanded-active set, fades
        /// the close button in from 0, stays undimmed and shows expanded content. Inactive: the
        /// root is CardBaseHeight plus 15.Pixels(), uses the inactive set, fades the button out and
        /// dims to _dimmedAlpha.
        /// </summary>
        public void ShowPreviewed(bool active)
        {
            IsActive = active;
            var rootParams = (LinearLayout.LayoutParams)RootLayout.LayoutParameters;
            rootParams.Height = active
                ? CardPreviewAvailableHeight
                : CardBaseHeight + 15.Pixels();
            rootParams.TopMargin = 0;
            RootLayout.LayoutParameters = rootParams;

            if (active)
            {
                RootLayout.ApplyConstraintSet(ConstraintsExpandedActiveState);
            }
            else
            {
                RootLayout.ApplyConstraintSet(ConstraintsExpandedInactiveState);
            }
            _cardView.HideCollapsedContent();
            _cardInfoView?.FadeAlphaTo(1, 350);
            if (active)
            {
                _closeButton.Alpha = 0;
                _closeButton.FadeAlphaTo(1);
            }
            else
            {
                _closeButton.FadeAlphaTo(0);
            }
            if (active)
            {
                ShowDimmed(false);
                _cardView.ShowExpandedContent();
            }
            else
            {
                ShowDimmed(true);
                _cardView.HideExpandedContent();
            }
        }

        /// <summary>
        /// Fades the whole root, card and close button included, over 300 ms.
        /// </summary>
        public void ShowDimmed(bool dimmed)
        {
            RootLayout.FadeAlphaTo(dimmed ? _dimmedAlpha : 1, 300);
        }

        /// <summary>
        /// Lays the card out unrotated at the start frame inside a full-screen root while the
        /// background fades in, then hands over to BeginOpenTransition. In ConstraintSet, side 2 is
        /// right and 4 is bottom, so the close button is pinned near the root's bottom-right
        /// corner.
        /// </summary>
        void ShowOpened()
        {
            _blackBackground.FadeAlphaTo(1, 250);
            RootLayout.SetSize(Screen.Width, Screen.Height);
            new ConstraintSet().With(x =>
            {
                x.Connect(_cardView.Id, 3, 0, 3, _startFrame.Y); // Root top > cardView top
                x.Connect(_cardView.Id, 6, 0, 6, _startFrame.X); // Root left > cardView left                
                x.ConstrainWidth(_cardView.Id, _startFrame.Width);
                x.ConstrainHeight(_cardView.Id, _startFrame.Height);
                x.Connect(_closeButton.Id, 2, 0, 2, 5.Px());
                x.Connect(_closeButton.Id, 4, 0, 4, 10.Px());
                x.ConstrainWidth(_closeButton.Id, _closeButtonSize);
                x.ConstrainHeight(_closeButton.Id, _closeButtonSize);
                x.ApplyTo((ConstraintLayout)RootLayout);
            });
            BeginOpenTransition();
        }

        /// <summary>
        /// Centres both views on all four sides at CardWidth by CardHeight, rotated 90 degrees, and
        /// applies this in one step. The card fades in over 250 ms; after a 350 ms wait the open
        /// callback fires and the displayed content and close button appear.
        /// </summary>
        public async void BeginOpenTransition()
        {
            _cardView.Rotation = 90;
            new ConstraintSet().With(x =>
            {
                x.Connect(_cardView.Id, 3, 0, 3); // Root top > cardView top
                x.Connect(_cardView.Id, 4, 0, 4); // Root 4 > cardView 4
                x.Connect(_cardView.Id, 6, 0, 6); // Root left > cardView left
                x.Connect(_cardView.Id, 7, 0, 7); // Root right < cardView right
                x.ConstrainWidth(_cardView.Id, CardWidth);
                x.ConstrainHeight(_cardView.Id, CardHeight);
                x.SetRotation(_cardView.Id, 90);
                x.Connect(_cardInfoView.Id, 3, 0, 3);
                x.Connect(_cardInfoView.Id, 4, 0, 4);
                x.Connect(_cardInfoView.Id, 6, 0, 6);
                x.Connect(_cardInfoView.Id, 7, 0, 7);
                x.ConstrainWidth(_cardInfoView.Id, CardWidth);
                x.ConstrainHeight(_cardInfoView.Id, CardHeight);
                x.SetRotation(_cardInfoView.Id, 90);
                x.ApplyTo((ConstraintLayout)RootLayout);
            });
            // The info view is hidden again because the new constraint set can make it visible.
            _cardInfoView.Gone();
            _cardView.FadeAlphaTo(alpha: 1, duration: 250);
            await Task.Delay(350);
            OnDidFinishOpenTransition?.Invoke(ID);
            _cardView.ShowDisplayedContent();
            ShowCloseButton();
        }

        /// <summary>
        /// Reports the coming close first, then hides the close button over 10 ms, fades the
        /// background over 250 ms and hides both views' displayed content. After 300 ms it asks for
        /// dismissal and only then reports the close as finished.
        /// </summary>
        async void BeginCloseTransition()
        {
            OnWillBeginCloseTransition?.Invoke(ID);
            HideCloseButton(10);
            _blackBackground.FadeAlphaTo(0, 250);
            _cardView.HideDisplayedContent();
            _cardInfoView.HideDisplayedContent();
            await Task.Delay(300);
            OnRequestDismissal?.Invoke(ID);
            OnDidFinishCloseTransition?.Invoke(ID);
        }

        /// <summary>
        /// Alpha is reset to 0 and the button made visible first, because HideCloseButton leaves it
        /// gone.
        /// </summary>
        void ShowCloseButton()
        {
            if (_closeButton is not null)
            {
                _closeButton.Alpha = 0;
                _closeButton.Visible();
                _closeButton.FadeAlphaTo(1);
            }
        }

        void HideCloseButton(long duration)
        {
            // The button is set gone only when the fade ends, so it stays tappable during the
            // fade.
            _closeButton?.FadeAlphaTo(0, duration, () => _closeButton.Gone());
        }

        /// <summary>
        /// Adds a gesture layer at index 0 of the card view, sized to the base card. Up and down
        /// swipes are forwarded; other directions are ignored. Taps report the ID, and touch-down
        /// records TouchDownPoint.
        /// </summary>
        void InitMainCardGestureController()
        {
            _cardView.AddGestureLayer(0, out _mainCardGestureController).LayoutParameters = new ConstraintLayout.LayoutParams(CardWidth, CardBaseHeight);
            _mainCardGestureController.OnSwiped = direction =>
            {
                switch (direction)
                {
                    case Direction.Up:
                        OnCardSwipedUp?.Invoke(ID);
                        break;
                    case Direction.Down:
                        OnCardSwipedDown?.Invoke(ID);
                        break;
                }
            };
            _mainCardGestureController.OnTouchedDown = point =>
            {
                TouchDownPoint = point;
            };
            _mainCardGestureController.OnTapped = point =>
            {
                OnCardTapped?.Invoke(ID);
            };
        }

        /// <summary>
        /// The info view's layer forwards only up and down swipes; taps and touch-down on the back
        /// side raise nothing.
        /// </summary>
        void InitInfoCardGestureController()
        {
            _cardInfoView.AddGestureLayer(0, out _infoCardGestureController).LayoutParameters = new ConstraintLayout.LayoutParams(CardWidth, CardBaseHeight);
            _infoCardGestureController.OnSwiped = direction =>
            {
                switch (direction)
                {
                    case Direction.Up:
                        OnCardSwipedUp?.Invoke(ID);
                        break;
                    case Direction.Down:
                        OnCardSwipedDown?.Invoke(ID);
                        break;
                }
            };
        }

        /// <summary>
        /// Does nothing when Delegate says this card has no flip side. A club card flipping from
        /// its front first records a sponsor visit with its sponsor IDs, which are null when it has
        /// no sponsors; the call's result is not used, and the flip follows immediately.
        /// </summary>
        public void BeginFlipTransition()
        {
            if (!Delegate.ShouldShowCardFlipSide(ViewModel.CardModel)) return;
            if (ViewModel.CardModel is ClubCardDTO card && RootLayout.CurrentFlipState == SSFlipView<CardViewBase, CardViewBase>.FlipState.Front)
            {
                var ids = card.Sponsors?.Select(x => x.Id).ToArray();
                ServiceAPI.ClubCard.InsertClubCardSponsorVisit(card.Person.ID, card.Id, ids, CardSponsorVisitType.CardFlipSide);
            }
            RootLayout.FlipTheView();
        }
        public void UpdateCardView()
        {
        }
    }
}
