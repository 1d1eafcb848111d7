/*
 * Four Android fragments implement club-office pages: a match movement request list, a club-office
 * menu, a new member request form and a new member request list. Each constructor sets page
 * styling and UI features and then creates its view model from those settings. After the page
 * header items arrive, each fragment builds a private FlexibleDataSource that supplies the header,
 * a content header and a bottom pager. The pager's page builds a list or scroll view and stores it
 * back on the owning fragment. Once that view is set, the matching hook starts loading the view
 * model's list or forms.
 */
using System;
using static System.AppPageManager;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Graphics;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.KlubOffice;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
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
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.UI;
using Fragment = AndroidX.Fragment.App.Fragment;
using Direction = AlreTor.BLL.Direction;

namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice;

#region Fragment

/// <summary>
/// Page showing match movement requests for one club as a sectioned list, driven by a view model
/// built from the club access and subtitle.
/// </summary>
[Page("KlubOfficeMatchMovementRequestListPage")]
public class KlubOfficeMatchMovementRequestListFragment :
    FragmentBase, IViewFor<KlubOfficeMatchMovementRequestListViewModel>
{
    /// <summary>
    /// Typed view over BaseViewModel. The getter casts, so if BaseViewModel holds another type,
    /// reading it throws InvalidCastException.
    /// </summary>
    public KlubOfficeMatchMovementRequestListViewModel ViewModel
    {
        get => (KlubOfficeMatchMovementRequestListViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    /// <summary>
    /// Explicit IViewFor implementation used by ReactiveUI binding. The setter casts, so assigning
    /// any other view model type throws.
    /// </summary>
    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (KlubOfficeMatchMovementRequestListViewModel)value;
    }

    /// <summary>
    /// Mode and UIFeatures are assigned before the view model is created because the object
    /// initializer copies them into PageMode and AssociatedUIFeatures. Moving them after the
    /// initializer would hand the view model unset values.
    /// </summary>
    public KlubOfficeMatchMovementRequestListFragment(ClubAccessModel clubAccess, string subtitle)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
        HoldRecyclerViewRevealUntilRendered = true;
        UIFeatures =
        [
            UIFeature.FloatingMenu,
            UIFeature.SectionedListView
        ];

        ViewModel = new KlubOfficeMatchMovementRequestListViewModel(clubAccess)
        {
            ViewSubtitle = subtitle, PageMode = Mode, AssociatedUIFeatures = UIFeatures
        };
    }

    /// <summary>
    /// Unwraps a navigation request: its Payload becomes the club access and its PageSubtitle the
    /// subtitle.
    /// </summary>
    public KlubOfficeMatchMovementRequestListFragment(PageRequest<ClubAccessModel> pageRequest) : this(
        pageRequest.Payload, pageRequest.PageSubtitle)
    {
    }

    /// <summary>
    /// Android needs a public parameterless constructor to recreate fragments. This one passes a
    /// null club access and a null subtitle into the view model.
    /// </summary>
    public KlubOfficeMatchMovementRequestListFragment() : this(default(ClubAccessModel), default)
    {
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        // Navigation bar buttons are set before SetupRX, so the reactive setup runs against a page
        // whose bar is already configured.
        SetDefaultNavigationBarButtons();
        SetupRX();
    }

    protected override void OnPageHeaderItemsWasSet()
    {
        base.OnPageHeaderItemsWasSet();
        // The flexible controller is built only here, after header items exist, because
        // FlexibleDataSource.GetHeader reads ViewModel.PageHeaderItems.
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnRecyclerViewSet()
    {
        base.OnRecyclerViewSet();
        // Loading waits until the recycler view exists, which PagerFragment.GetPage assigns, so
        // loaded items have a view to render into.
        ViewModel.LoadList();
    }

    /// <summary>
    /// Supplies the flexible scroll controller with a header, a per-section content header and the
    /// bottom pager, all read from the owning fragment.
    /// </summary>
    private class FlexibleDataSource(KlubOfficeMatchMovementRequestListFragment fragment) : FlexibleScrollDataSource(false)
    {
        private readonly KlubOfficeMatchMovementRequestListFragment _fragment = fragment;

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            // Takes the first header item whose Extras is a PageHeaderConfiguration. If the
            // factory returns null for it, the base header is used. The remaining
            // non-configuration items are handed to the fragment only on this path.
            var pageHeaderModel =
                _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (pageHeaderModel != null)
            {
                Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderModel,
                             _fragment.ViewModel.NonPageHeaderConfigurationItems) ??
                         base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
            {
                // With no configured header item, the base header is used and cast to
                // BaseFloatingPageHeaderFragment.
                Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
            }

            return Header;
        }

        /// <summary>
        /// A null color falls back to the fragment's BottomContentBackgroundColor. Otherwise the
        /// given color is converted with NativeColor.
        /// </summary>
        public override Android.Views.ViewGroup GetContentHeader(ColorInfo color) =>
            new ContentViewHeader(_fragment.Activity)
            {
                BackgroundColor = color?.NativeColor() ??
                                  _fragment.BottomContentBackgroundColor,
            };

        public override Fragment GetBottom()
        {
            // Each call creates a new pager and stores it on the fragment's PagerController, so
            // the fragment always references the latest bottom pager.
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }

    /// <summary>
    /// Bottom pager whose page is the recycler view that shows the request list.
    /// </summary>
    private class PagerFragment(KlubOfficeMatchMovementRequestListFragment fragment) : FootballContentPagerFragment
    {
        private readonly KlubOfficeMatchMovementRequestListFragment _fragment = fragment;

        /// <summary>
        /// Parameterless constructor for Android recreation. It leaves _fragment null, so GetPage
        /// depends on the instance built with the owning fragment.
        /// </summary>
        public PagerFragment() : this(null!)
        {
        }

        protected override Fragment GetPage(int index)
        {
            // The selection callback writes each selected index path into
            // ViewModel.SelectedListIndexPath. The recycler view comes back through the out
            // parameter and is stored on the fragment, which leads to OnRecyclerViewSet.
            var footballFlexibleContentFragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(_fragment.Context,
                _fragment.UIFeatures, c => { _fragment.ViewModel.SelectedListIndexPath = c; }, out var rv);
            _fragment.RecyclerView = rv;
            return SetIndexedPage(footballFlexibleContentFragment, index);
        }
    }
}

#endregion

#region Fragment

/// <summary>
/// Club-office menu page as a flat list on a white content background. Its header text and logo
/// follow the view model's selected club access.
/// </summary>
[Page("KlubOfficeMenuPage")]
public class KlubOfficeMenuFragment : FragmentBase, IViewFor<KlubOfficeMenuViewModel>
{
    public KlubOfficeMenuViewModel ViewModel
    {
        get => (KlubOfficeMenuViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (KlubOfficeMenuViewModel)value;
    }

    /// <summary>
    /// Takes no arguments. BottomContentBackgroundColor is set here because both GetContentHeader's
    /// fallback and GetPage read it.
    /// </summary>
    public KlubOfficeMenuFragment()
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.White.Color;
        StatusBarStyle = VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
        UIFeatures = [UIFeature.FloatingMenu, UIFeature.FlatListView];
        ViewModel = new KlubOfficeMenuViewModel {PageMode = Mode, AssociatedUIFeatures = UIFeatures};
    }
    
    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();
        // WhenAnyValue emits the current value and every later change. WhereNotNull drops nulls,
        // and ObserveOn marshals to the synchronization context captured when this setup runs. The
        // subscription is kept in valueObservables with the other value observables.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SelectedClubAccess)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(x =>
            {
                // The header is updated only when it exists as a PersonPageHeaderFragment with a
                // PersonPageHeaderView. Otherwise the change is skipped and is not replayed later.
                if (HeaderFragment != null)
                {
                    if (HeaderFragment is PersonPageHeaderFragment header)
                    {
                        if (header.HeaderView is PersonPageHeaderView view)
                        {
                            view.UpdateTextsAndImage(x.ClubName, TXT.KlubOfficeTitle, x.ClubLogoUrl);
                        }
                    }
                }
            })
        );
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();
    }

    protected override void OnPageHeaderItemsWasSet()
    {
        base.OnPageHeaderItemsWasSet();
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnRecyclerViewSet()
    {
        base.OnRecyclerViewSet();
        // Form setup starts only after the recycler view is assigned, so the menu items have a
        // list to render into.
        ViewModel.InitForm();
    }

    private class FlexibleDataSource(KlubOfficeMenuFragment fragment) : FlexibleScrollDataSource(false)
    {
        private readonly KlubOfficeMenuFragment _fragment = fragment;

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            var pageHeaderModel =
                _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (pageHeaderModel != null)
            {
                Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderModel,
                             _fragment.ViewModel.NonPageHeaderConfigurationItems) ??
                         base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
            {
                Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
            }

            return Header;
        }

        public override Android.Views.ViewGroup GetContentHeader(ColorInfo color) =>
            new ContentViewHeader(_fragment.Activity)
            {
                BackgroundColor = color?.NativeColor() ??
                                  _fragment.BottomContentBackgroundColor,
            };

        public override Fragment GetBottom()
        {
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }

    private class PagerFragment(KlubOfficeMenuFragment fragment) : FootballContentPagerFragment
    {
        private readonly KlubOfficeMenuFragment _fragment = fragment;

        public PagerFragment() : this(null!)
        {
        }

        protected override Fragment GetPage(int index)
        {
            // This variant also passes the bottom background color into the content fragment. It
            // then paints the recycler view directly, so the list matches the content header
            // fallback color.
            var footballFlexibleContentFragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(_fragment.Context,
                _fragment.BottomContentBackgroundColor,
                _fragment.UIFeatures, c => { _fragment.ViewModel.SelectedListIndexPath = c; }, out var rv);
            _fragment.RecyclerView = rv;
            rv.SetBackgroundColor(_fragment.BottomContentBackgroundColor);
            return SetIndexedPage(footballFlexibleContentFragment, index);
        }
    }
}

#endregion

#region Fragment

/// <summary>
/// New member request form page, laid out in a scroll view with tile spacing. Mail dialogs are
/// pushed from view-model interactions.
/// </summary>
[Page("KlubOfficeNewMemberRequestPage")]
public class KlubOfficeNewMemberRequestFragment : FragmentBase, IViewFor<KlubOfficeNewMemberRequestViewModel>
{
    public KlubOfficeNewMemberRequestViewModel ViewModel
    {
        get => (KlubOfficeNewMemberRequestViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (KlubOfficeNewMemberRequestViewModel)value;
    }

    /// <summary>
    /// Takes the typed page request itself and passes it straight to the view model. There is no
    /// parameterless constructor.
    /// </summary>
    public KlubOfficeNewMemberRequestFragment(KlubOfficeNewMemberRequestPageRequest pageRequest)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
        // Opts in to global scroll updates, which drive OnGlobalScrollStarted to dismiss the
        // keyboard.
        ReceiveGlobalScrollUpdates = true;
        UIFeatures =
        [
            UIFeature.FloatingMenu,
            UIFeature.ScrollView
        ];

        ViewModel = new KlubOfficeNewMemberRequestViewModel(pageRequest)
        {
            PageMode = Mode, AssociatedUIFeatures = UIFeatures
        };
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();
    }

    protected override void OnPageHeaderItemsWasSet()
    {
        base.OnPageHeaderItemsWasSet();
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnScrollViewSet()
    {
        base.OnScrollViewSet();
        // Forms are initialized once the scroll view assigned in PagerFragment.GetPage exists,
        // because they are stacked into it.
        ViewModel.InitForms();
    }

    public override void OnGlobalScrollStarted(Direction direction)
    {
        base.OnGlobalScrollStarted(direction);
        // Any scroll start, in any direction, dismisses the keyboard.
        DismissKeyboard();
    }

    /// <summary>
    /// Handles only KlubOfficeMailDialogViewInteraction. It pushes a mail dialog page carrying the
    /// interaction and marks it handled. Already-handled configurations and other types fall
    /// through without a base call.
    /// </summary>
    protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
    {
        if (configuration.IsHandled) return;
        switch (configuration)
        {
            case KlubOfficeMailDialogViewInteraction mailConfig:
            {
                if (configuration.IsHandled) return;
                var frg = new KlubOfficeMailDialogFragment(new PageRequest<KlubOfficeMailDialogViewInteraction>(
                    "KlubOfficeMailDialogPage",
                    mailConfig));
                frg.Push();
                configuration.IsHandled = true;
                break;
            }
        }
    }

    private class FlexibleDataSource(KlubOfficeNewMemberRequestFragment fragment) : FlexibleScrollDataSource(false)
    {
        private readonly KlubOfficeNewMemberRequestFragment _fragment = fragment;

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            var pageHeaderModel =
                _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (pageHeaderModel != null)
            {
                Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderModel,
                             _fragment.ViewModel.NonPageHeaderConfigurationItems) ??
                         base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
            {
                Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
            }

            return Header;
        }

        public override Android.Views.ViewGroup GetContentHeader(ColorInfo color) =>
            new ContentViewHeader(_fragment.Activity)
            {
                BackgroundColor = color?.NativeColor() ??
                                  _fragment.BottomContentBackgroundColor,
            };

        public override Fragment GetBottom()
        {
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }

    private class PagerFragment(KlubOfficeNewMemberRequestFragment fragment) : FootballContentPagerFragment
    {
        private readonly KlubOfficeNewMemberRequestFragment _fragment = fragment;

        public PagerFragment() : this(null!)
        {
        }

        protected override Fragment GetPage(int index)
        {
            // This uses the pager's own Context, not the owning fragment's. The created scroll
            // view is stored on the fragment before its StackViewSpacing is set to the tile inner
            // spacing.
            var footballFlexibleContentFragment =
                FootballFlexibleContentFragment.CreateScrollViewFragment(Context, out var rv);
            _fragment.ScrollView = rv;
            _fragment.ScrollView.StackViewSpacing = StyleManager.Dimension.TileInnerSpacing;
            return SetIndexedPage(footballFlexibleContentFragment, index);
        }
    }
}

#endregion

#region Fragment

/// <summary>
/// New member request list page as a flat list with a filter control. It reloads when resumed and
/// collapses its top form when scrolling up.
/// </summary>
[Page("KlubOfficeNewMemberRequestListPage")]
public class KlubOfficeNewMemberRequestListFragment :
    FragmentBase, IViewFor<KlubOfficeNewMemberRequestListViewModel>
{
    public KlubOfficeNewMemberRequestListViewModel ViewModel
    {
        get => (KlubOfficeNewMemberRequestListViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (KlubOfficeNewMemberRequestListViewModel)value;
    }

    public KlubOfficeNewMemberRequestListFragment(ClubAccessModel clubAccess, string subtitle)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
        HoldRecyclerViewRevealUntilRendered = true;
        ReceiveGlobalScrollUpdates = true;
        UIFeatures =
        [
            UIFeature.FloatingMenu,
            UIFeature.FlatListView
        ];

        ViewModel = new KlubOfficeNewMemberRequestListViewModel(clubAccess)
        {
            ViewSubtitle = subtitle, PageMode = Mode, AssociatedUIFeatures = UIFeatures
        };
    }

    public KlubOfficeNewMemberRequestListFragment(PageRequest<ClubAccessModel> pageRequest) : this(
        pageRequest.Payload, pageRequest.PageSubtitle)
    {
    }

    public KlubOfficeNewMemberRequestListFragment() : this(default(ClubAccessModel), default)
    {
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();
    }

    /// <summary>
    /// OnRecyclerViewSet does the initial load, so only resumes after the first reload the list.
    /// For example, on the first display resumeCount is 1 and nothing reloads. Returning from a
    /// pushed page makes it 2, and LoadList runs again.
    /// </summary>
    public override void OnResume()
    {
        base.OnResume();

        if (resumeCount > 1)
        {
            ViewModel.LoadList();
        }
    }

    protected override void OnPageHeaderItemsWasSet()
    {
        base.OnPageHeaderItemsWasSet();
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnRecyclerViewSet()
    {
        base.OnRecyclerViewSet();
        ViewModel.LoadList();
    }

    public override void OnGlobalScrollStarted(Direction direction)
    {
        base.OnGlobalScrollStarted(direction);
        // Only upward scrolls collapse the content-top-aligned form. Other directions leave it as
        // is.
        if (direction == Direction.Up) CollapseContentTopAlignedForm();
    }

    private class FlexibleDataSource(KlubOfficeNewMemberRequestListFragment fragment) : FlexibleScrollDataSource(false)
    {
        private readonly KlubOfficeNewMemberRequestListFragment _fragment = fragment;

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            var pageHeaderModel =
                _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (pageHeaderModel != null)
            {
                Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderModel,
                             _fragment.ViewModel.NonPageHeaderConfigurationItems) ??
                         base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
            {
                Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
            }

            return Header;
        }

        public override Android.Views.ViewGroup GetContentHeader(ColorInfo color) =>
            new ContentViewHeader(_fragment.Activity)
            {
                BackgroundColor = color?.NativeColor() ??
                                  _fragment.BottomContentBackgroundColor,
            };

        public override Fragment GetBottom()
        {
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }

    private class PagerFragment(KlubOfficeNewMemberRequestListFragment fragment) : FootballContentPagerFragment
    {
        private readonly KlubOfficeNewMemberRequestListFragment _fragment = fragment;

        public PagerFragment() : this(null!)
        {
        }

        protected override Fragment GetPage(int index)
        {
            // The filter control configuration comes from the view model and is passed alongside
            // the UI features. Selection and recycler view assignment follow the same pattern as
            // the match movement list.
            var footballFlexibleContentFragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(_fragment.Context,
                _fragment.ViewModel.GetListFilterControlConfiguration(),
                _fragment.UIFeatures, c => { _fragment.ViewModel.SelectedListIndexPath = c; }, out var rv);
            _fragment.RecyclerView = rv;
            return SetIndexedPage(footballFlexibleContentFragment, index);
        }
    }
}

#endregion
