/*
 * Runs the user account page as a flexible scrolling page with a header image, a header built from
 * the view model's header items, and a two-page pager below it. On the first resume it sets the
 * navigation buttons, asks the view model to prepare its header items and subscribes to changes.
 * Each non-null header item list rebuilds the flexible controller through FlexibleDataSource,
 * which creates the header, the content header and the pager. A
 * "DidFinishUpdatingUserSuccessfully" bus message refreshes the header's texts and image, and
 * closing the page cleans up the view model.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount;

[Page("UserAccount")]
public class UserAccountFragment : FragmentBase, IViewFor<UserAccountViewModel>
{
    public new UserAccountViewModel ViewModel
    {
        // The cast throws if BaseViewModel holds another view model type; a null value stays null.
        get => (UserAccountViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }
    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (UserAccountViewModel)value;
    }

    public UserAccountFragment()
        : base()
    {
        // Mode and UIFeatures must be set before the view model is created, because its
        // initializer copies both values.
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color; // Odd, but used as fallback if specific page foreground is transparent
        StatusBarStyle = VisualAppearance.Light;

        PageTopBackgroundImageReference = new PageHeaderImageReference("UserAccount");

#pragma warning disable SS002 // Making both the ReceiveGlobalScrollUpdates obsolete does not yet provide an alternative
        ReceiveGlobalScrollUpdates = true;
        AutoRevealPageTopBackgroundImage = true;
#pragma warning restore SS002

        UIFeatures = [UIFeature.FloatingMenu, UIFeature.MediaPicker];


        ViewModel = new UserAccountViewModel
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };
    }

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();
        // SynchronizationContext.Current is read when this runs, which is from OnResume, so
        // handlers run on that context. WhenAnyValue also emits the current value at once, so
        // headers that are already set call InitView straight away.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                                      .WhereNotNull()
                                      .ObserveOn(SynchronizationContext.Current)
                                      .Subscribe(x =>
                                      {
                                          // Each new non-null header list builds a new data source
                                          // and reinitializes the flexible controller.
                                          InitView();
                                      }));

        valueObservables.Add(MessageBus.Current.Listen<bool>("DidFinishUpdatingUserSuccessfully")
                                           .ObserveOn(SynchronizationContext.Current)
                                           .Subscribe(x =>
                                           {
                                               UpdateHeaderData();
                                           }));
    }

    public override void OnResume()
    {
        base.OnResume();

        // Only the first resume does this, so later resumes do not add duplicate subscriptions or
        // reset the buttons.
        if (resumeCount is 1)
        {

            SetDefaultNavigationBarButtons();
            ViewModel.InitPageHeadersIfNeeded();
            SetupRXValueObservables();
        }
    }

    protected override void KeyboardDidHide()
    {
        // Clearing focus stops a text field from holding focus after the keyboard closes.
        SafeView.FindFocus()?.ClearFocus();
        base.KeyboardDidHide();
    }

    public override void OnGlobalScrollStarted(Direction direction)
    {
        base.OnGlobalScrollStarted(direction);
        // Any scroll of the page hides the keyboard.
        DismissKeyboard();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();
        // Cleanup runs after the base close logic.
        ViewModel.CleanUp();
    }

    class FlexibleDataSource(UserAccountFragment fragment) : FlexibleScrollDataSource(false)
    {
        private readonly UserAccountFragment _fragment = fragment;

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            // Uses the first header item whose Extras is a PageHeaderConfiguration; the other
            // items are passed along as non-header configuration.
            var headerItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

            if (headerItem is not null)
            {
                // If the factory returns null, the default header from the base class is used, but
                // the non-header items are still handed to the fragment.
                Header = PageHeaderFactory.CreateHeaderFragment(headerItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
            {
                Header = base.GetHeader();
            }
            return Header;
        }

        /// <summary>
        /// A supplied color takes precedence; otherwise the page's bottom content color is used.
        /// </summary>
        public override ViewGroup GetContentHeader(ColorInfo color = null) => new ContentViewHeader(_fragment.Activity)
        {
            BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
        };

        public override AndroidX.Fragment.App.Fragment GetBottom()
        {
            // A new pager is created on each call and stored in PagerController, so tab selection
            // reaches the current pager.
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }

    class PagerFragment : FootballContentPagerFragment
    {
        private readonly UserAccountFragment _fragment;

        /// <summary>
        /// A page count of 2 matches the two cases in GetPage: 0 shows info and 1 shows contacts.
        /// </summary>
        public PagerFragment(UserAccountFragment fragment) : base(2, fragment.BottomContentBackgroundColor)
        {
            _fragment = fragment;
        }

        /// <summary>
        /// This constructor leaves _fragment null; GetPage does not read it.
        /// </summary>
        public PagerFragment() { }

        protected override AndroidX.Fragment.App.Fragment GetPage(int index)
        {

            // A cached page for the index is reused, so each tab page is created only once.
            var page = GetIndexedPage(index);
            if (page is null)
            {
                switch (index)
                {
                    case 0:
                        page = new UserAccountInfoFragment("")
                        {
                            DeepLinkID = "Info"
                        };
                        break;
                    case 1:
                        page = new UserAccountContactsFragment()
                        {
                            DeepLinkID = "Contacts"
                        };
                        break;
                }
            }
            return SetIndexedPage(page, index);
        }
    }

    protected override void OnTabBarIndexSelected(int index)
    {
        // Until GetBottom has run, PagerController is null and selecting a tab does nothing.
        PagerController?.ShowPage(index);
    }

    void InitView()
    {
        InitFlexibleController(new FlexibleDataSource(this));
    }

    private void UpdateHeaderData()
    {
        try
        {
            // Only a person-style header with a person header view is updated; any other header
            // type is skipped.
            if (HeaderFragment is PersonPageHeaderFragment personHeaderFragment && personHeaderFragment.HeaderView is PersonPageHeaderView personPageHeaderView)
            {
                // When logged in, the name comes from LocalPerson; otherwise a fixed text is
                // shown. The image always comes from LocalUser.
                personPageHeaderView.UpdateTextsAndImage(AuthorizationUtils.IsUserLoggedIn() ? AuthorizationUtils.LocalPerson.FullName : "Opret bruger", ViewModel.HeaderSummary, AuthorizationUtils.LocalUser.ProfileImage);
            }
        }
        catch (Exception e)
        {
            // Failures are logged and not rethrown, so a header refresh never ends the message
            // subscription.
            SSLogger.Log(e);
        }
    }
}
