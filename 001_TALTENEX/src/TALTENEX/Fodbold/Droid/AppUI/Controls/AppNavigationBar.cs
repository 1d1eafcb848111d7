/*
 * Builds an Android navigation bar with a centred logo and two horizontal button stacks, one on
 * the left and one on the right, laid out through a constraint set. SetCenterLogo creates those
 * child views the first time it is called. It must therefore run before any method that adds
 * buttons, because those write into the stacks without a null check. Each button stores its
 * NavBarButtonInfo as an attachment, and the click handler reads it back. The message badge count
 * is pushed onto the inbox buttons.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.View;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.MessageCenter;
using TALTENEX.Fodbold.Droid.AppUI.Passport;
using TALTENEX.Fodbold.Droid.AppUI.Root;
using TALTENEX.Fodbold.Droid.AppUI.UserAccount;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using IDisposable = System.IDisposable;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class AppNavigationBar : SSConstraintLayout
    {
        /// <summary>
        /// Read when the back arrow is tapped; if it is null, the tap does nothing.
        /// </summary>
        public Action OnBackPressed
        {
            get;
            set;
        }

        private int messageBagdeCount = 0;
        /// <summary>
        /// The setter stores the count and pushes it at once to any inbox buttons already in the
        /// right stack.
        /// </summary>
        public int MessageBagdeCount
        {
            get { return messageBagdeCount; }
            set
            {
                messageBagdeCount = value;
                UpdateBagde();
            }
        }

        private bool _isRootPage;
        private VisualAppearance _statusBarStyle;
        private UIFeature[] _uiFeatures;

        private ImageView _centerLogoImageView;
        private LinearLayout _leftSideButtonStack;
        private LinearLayout _rightSideButtonStack;
        private List<NavBarButtonInfo> _buttonInfoes;

        /// <summary>
        /// Only stores the configuration; no child views exist until SetCenterLogo runs.
        /// </summary>
        public AppNavigationBar(Context context, bool isRootPage, VisualAppearance statusBarStyle, UIFeature[] uiFeatures) : base(context)
        {
            _isRootPage = isRootPage;
            _statusBarStyle = statusBarStyle;
            _uiFeatures = uiFeatures;

            _buttonInfoes = new List<NavBarButtonInfo>();
        }

        private void InitView()
        {
            _centerLogoImageView = new ImageView(Context);
            AddViewWithId(_centerLogoImageView);

            _leftSideButtonStack = new LinearLayout(Context);
            _leftSideButtonStack.Orientation = Orientation.Horizontal;
            AddViewWithId(_leftSideButtonStack);

            _rightSideButtonStack = new LinearLayout(Context);
            _rightSideButtonStack.Orientation = Orientation.Horizontal;
            AddViewWithId(_rightSideButtonStack);

            // The logo is centred as a 38px square, and the stacks are pinned to the left and
            // right edges at full height and wrapped width, then applied to this layout.
            DefaultConstraintSet.With(cs =>
            {
                _centerLogoImageView.ConstrainCenter(cs);
                _centerLogoImageView.ConstrainSize(cs, 38.Px());

                _leftSideButtonStack.ConstrainToParent(cs, ConstraintAnchor.Left);
                _leftSideButtonStack.ConstrainFillHeight(cs);
                _leftSideButtonStack.ConstrainWrapWidth(cs);

                _rightSideButtonStack.ConstrainToParent(cs, ConstraintAnchor.Right);
                _rightSideButtonStack.ConstrainFillHeight(cs);
                _rightSideButtonStack.ConstrainWrapWidth(cs);

                cs.ApplyTo(this);
            });
        }

        public void SetCenterLogo(int imageRes)
        {
            // Lazy initialisation guard, so repeated calls reuse the same views instead of adding
            // them again.
            if (_centerLogoImageView == null)
                InitView();

            _centerLogoImageView.SetImageResource(imageRes);
        }

        public void SetDefaultNavigationBarButtons(bool? contextMenuButtonHidden = default(bool?))
        {
            // The lambda looks up OnBackPressed at click time, so the action can be assigned after
            // the buttons are built.
            if (!_isRootPage)
                AppendNavigationBarLeftButtons(new NavBarButtonInfo(NavBarButton.MO_BackArrow, () => OnBackPressed?.Invoke()));

            UpdateNavigationBarRightButtons(contextMenuButtonHidden);
        }

        public void SetCloseNavigationBarButton(Action closeAction)
        {
            SetNavigationBarRightButtons(new NavBarButtonInfo(NavBarButton.Close, closeAction));
        }

        public void UpdateBagde()
        {
            // The null-conditional makes a badge update before initialisation a no-op. The exact
            // type comparison skips subclasses of NavigationButtonView.
            _rightSideButtonStack?.Children().ForEach(x =>
            {
                if (x.GetType() == typeof(NavigationButtonView) && (x as NavigationButtonView).IsMessageIcon)
                {
                    (x as NavigationButtonView).BadgeValue = messageBagdeCount;
                }
            });
        }

        private void UpdateNavigationBarRightButtons(bool? contextMenuButtonHidden = default(bool?))
        {
            var buttonInfoes = new List<NavBarButtonInfo>();
            // If the context is not an ActivityBase<FrameLayout> or has no page fragment, type
            // stays null and no right buttons are added.
            var page = Context as ActivityBase<FrameLayout>;
            var pageFragment = page != null && page.PageFragment != null ? page.PageFragment : null;
            var type = pageFragment?.GetType();
            if (type == null ||
                type == typeof(CreateTALTENEXAccountFragment) ||
                type == typeof(CreateTALTENEXAccountMenuFragment) ||
                type == typeof(PassportConditionFragment))
                return;

            // The inbox button is left out on the inbox page itself.
            if (pageFragment.AllowMessageCenterNavigationButton && type != typeof(MessageCenterInboxFragment))
                buttonInfoes.Add(new NavBarButtonInfo(NavBarButton.MO_Inbox, () => NavigationUtils.OpenMessageCenter())
                {
                    IsNavigationMessageIcon = true
                });

            // Any exception from the feature check or from building the menu button is logged and
            // swallowed, so the wallet check below still runs.
            try
            {
                if (_uiFeatures.NotNullAndContains(UIFeature.ContextMenu))
                {
                    // Only an explicit true hides the menu button; a null flag shows it.
                    if (!contextMenuButtonHidden.HasValue || contextMenuButtonHidden.IsFalse())
                    {
                        buttonInfoes.Add(new NavBarButtonInfo(NavBarButton.MDC_ic_more_horiz_white_24pt, () =>
                        {
                            // pageFragment is captured here, so the menu acts on the fragment that
                            // was current when the buttons were built.
                            if (pageFragment != null)
                                pageFragment.BaseViewModel.InitContextMenu();
                        })
                        {
                            Identifier = "contextMenu"
                        });
                    }
                }
            }
            catch (Exception e)
            {
                e.WriteToConsole();
            }

            // Buttons are collected in this order: inbox, context menu, wallet.
            if (type == typeof(MainFeedFragment))
            {
                buttonInfoes.Add(new NavBarButtonInfo(NavBarButton.Wallet, () => NavigationUtils.NavigateOrLogIn(NavigationIdentifier.Wallet)));
            }

            // An empty list leaves the right stack untouched.
            if (buttonInfoes.Any())
                SetNavigationBarRightButtons(buttonInfoes.ToArray());
        }

        protected virtual void SetNavigationBarRightButtons(params NavBarButtonInfo[] navBarButtons)
        {
            // Buttons are added in reverse, and existing children are kept. For example, [Inbox,
            // Menu, Wallet] is added as Wallet, Menu, Inbox, which puts Inbox at the far right
            // edge.
            navBarButtons.Reverse().ForEach(x =>
            {
                var iconView = GetNavBarButton(x.Button);
                _rightSideButtonStack.Add(iconView);
                iconView.Attachment = x;
                // The handler reads the attachment at click time rather than capturing x.
                iconView.Click += (s, e) => (s as SSFrameLayout).Attachment.As<NavBarButtonInfo>().ClickAction?.Invoke();
            });

            _buttonInfoes = navBarButtons.ToList();
        }

        public void AppendNavigationBarLeftButtons(params NavBarButtonInfo[] navBarButtons)
        {
            navBarButtons.ForEach(x =>
            {
                var iconView = GetNavBarButton(x.Button);
                _leftSideButtonStack.Add(iconView);
                iconView.Attachment = x;
                iconView.Click += (s, e) => (s as SSFrameLayout).Attachment.As<NavBarButtonInfo>().ClickAction?.Invoke();
            });

            _buttonInfoes.AddRange(navBarButtons);
        }

        private SSFrameLayout GetNavBarButton(NavBarButton buttonType)
        {
            // A Light status bar style gives white icons; any other style gives black icons.
            var iconColor = _statusBarStyle == VisualAppearance.Light ? StyleManager.AppColor.White.Color : StyleManager.AppColor.Black.Color;
            // The resource name comes from the enum name. MO_Inbox becomes MO_Inbox_24, Wallet
            // becomes Wallet_80, Close becomes ic_close_white_48pt, and
            // MDC_ic_more_horiz_white_24pt loses its four-character prefix.
            var iconName = buttonType.ToString();
            if (iconName.StartsWith("MO_", StringComparison.Ordinal))
                iconName += "_24";
            if (iconName == "Wallet")
                iconName += "_80";
            if (iconName == "Close")
                iconName = "ic_close_white_48pt";
            var name = (iconName.StartsWith("MDC_", StringComparison.Ordinal) ? iconName[4..] :  iconName);

            var rootView= new NavigationButtonView(Context);
            // Each button is 60px wide and fills the bar's height.
            rootView.SetFrameLayoutParameters(60.Px(), LP.MatchParent);
            rootView.SetImage(name, iconColor);

            // The badge is seeded from the global unread count only when that count is positive;
            // later changes arrive through MessageBagdeCount.
            if (iconName == "MO_Inbox_24")
            {
                if (GlobalApp.Instance.UnReadMessageAmount > 0)
                    rootView.BadgeValue = GlobalApp.Instance.UnReadMessageAmount;

                rootView.IsMessageIcon = true;
            }

            return rootView;
        }
    }
}
