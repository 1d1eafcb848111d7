/*
 * Shows a Klub Office form page inside a flexible scroll controller. The constructor sets the page
 * styling and features and builds the view model from the page request, and ViewDidLoad adds
 * navigation buttons and reactive bindings. Once header items arrive, the nested data source
 * supplies the header, the content header and a pager. Each pager page creates a scroll view and
 * hands it back to the fragment, whose OnScrollViewSet hook then sets up the view model's forms.
 * Mail dialog interactions raised through the reactive layer are answered by pushing a dialog
 * page.
 */
using static System.AppPageManager;
using System.Linq;
using Android.Graphics;
using Android.Views;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.KlubOffice;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.UI;
using Fragment = AndroidX.Fragment.App.Fragment;
using Direction = AlreTor.BLL.Direction;

namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice;

[Page("KlubOfficePlayerCertificateAdditionalPermissionPage")]
public class KlubOfficePlayerCertificateAdditionalPermissionFragment : FragmentBase, IViewFor<KlubOfficePlayerCertificateAdditionalPermissionViewModel>
{
    /// <summary>
    /// Typed view over BaseViewModel, so the value is stored in the base class and both accessors
    /// share it; the getter's cast throws if BaseViewModel holds a different view model type.
    /// </summary>
    public KlubOfficePlayerCertificateAdditionalPermissionViewModel? ViewModel
    {
        get => (KlubOfficePlayerCertificateAdditionalPermissionViewModel?)BaseViewModel;
        set => BaseViewModel = value;
    }

    /// <summary>
    /// Untyped ReactiveUI entry point that forwards to the typed property; assigning an object of
    /// another type throws InvalidCastException at the cast.
    /// </summary>
    object? IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (KlubOfficePlayerCertificateAdditionalPermissionViewModel?)value;
    }
    
    /// <summary>
    /// Mode and UIFeatures are set before the view model is built, so the initializer copies the
    /// values this page actually uses into PageMode and AssociatedUIFeatures.
    /// </summary>
    public KlubOfficePlayerCertificateAdditionalPermissionFragment(KlubOfficePlayerCertificateAdditionalPermissionPageRequest pageRequest) : base()
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
        ReceiveGlobalScrollUpdates = true;
        UIFeatures = new[] { UIFeature.FloatingMenu, UIFeature.ScrollView };

        // The object initializer runs after the view model constructor has consumed pageRequest,
        // so PageMode and AssociatedUIFeatures overwrite whatever that constructor set.
        ViewModel = new KlubOfficePlayerCertificateAdditionalPermissionViewModel(pageRequest)
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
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
        
        // The data source is created only here, after header items exist, because its GetHeader
        // reads ViewModel.PageHeaderItems.
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnScrollViewSet()
    {
        base.OnScrollViewSet();
        // Forms are initialised only once a scroll view exists to host them; the null-forgiving
        // operator relies on the view model assigned in the constructor.
        ViewModel!.InitForms();
    }
    
    public override void OnGlobalScrollStarted(Direction direction)
    {
        base.OnGlobalScrollStarted(direction);
        // Any open keyboard is closed as soon as a scroll begins, whatever its direction.
        DismissKeyboard();
    }
    
    protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
    {
        // An interaction already handled elsewhere is ignored, so no second dialog is pushed for
        // it.
        if (configuration.IsHandled) return;

        if (configuration is KlubOfficeMailDialogViewInteraction mailDialogInteraction)
        {
            if (configuration.IsHandled)
                return;
            
            // The interaction itself becomes the payload of a page request for the mail dialog
            // page.
            var fragment = new KlubOfficeMailDialogFragment(
                new PageRequest<KlubOfficeMailDialogViewInteraction>("KlubOfficeMailDialogPage", mailDialogInteraction)); 

            fragment.Push();
            
            // Only mail dialog interactions are marked handled here; every other type passes
            // through untouched.
            configuration.IsHandled = true;
        }
    }

    /// <summary>
    /// Feeds the flexible controller its header, content header and bottom pager, holding the
    /// owning fragment so each piece can read its view model and store results back on it.
    /// </summary>
    private class FlexibleDataSource(KlubOfficePlayerCertificateAdditionalPermissionFragment fragment) : FlexibleScrollDataSource(false)
    {
        private readonly KlubOfficePlayerCertificateAdditionalPermissionFragment _fragment = fragment;
        
        public override FlexibleScrollHeaderFragment? GetHeader()
        {
            // Picks the first item whose Extras is a PageHeaderConfiguration; for items [A with
            // null Extras, B with a PageHeaderConfiguration], B is chosen.
            var headerConfig = _fragment.ViewModel!.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (headerConfig != null) 
            { // main header
                // If the factory returns null, the base header is used instead, so Header can
                // still be assigned.
                Header = PageHeaderFactory.CreateHeaderFragment(
                             headerConfig,
                             _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                // The remaining items go both into the header factory and to the fragment's own
                // handler.
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                return Header;
            }

            // Without a configured header, the base header is cast to
            // BaseFloatingPageHeaderFragment; the cast throws if it is of another type.
            Header = (BaseFloatingPageHeaderFragment)base.GetHeader()!;
            return Header;
        }

        /// <summary>
        /// A null color falls back to the fragment's BottomContentBackgroundColor; otherwise the
        /// given color is converted to its native form.
        /// </summary>
        public override ViewGroup? GetContentHeader(ColorInfo? color)
            => new ContentViewHeader(_fragment.Activity!)
            {
                BackgroundColor = color == null ? _fragment.BottomContentBackgroundColor : color.NativeColor()
            };
        
        public override Fragment? GetBottom()
        {
            // The pager is stored on the fragment as PagerController before being returned, so the
            // fragment keeps a reference to its bottom content.
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }

    private class PagerFragment(KlubOfficePlayerCertificateAdditionalPermissionFragment fragment) : FootballContentPagerFragment
    {
        private readonly KlubOfficePlayerCertificateAdditionalPermissionFragment _fragment = fragment;

        public PagerFragment() : this(null!)
        {
        }
        
        protected override Fragment GetPage(int index)
        {
            // The factory returns the page fragment and, through the out parameter, its scroll
            // view; assigning that view to the owning fragment is what leads to OnScrollViewSet.
            var contentFragment = FootballFlexibleContentFragment.CreateScrollViewFragment(Context!, out var scrollView);
            _fragment.ScrollView = scrollView;
            _fragment.ScrollView.StackViewSpacing = StyleManager.Dimension.TileInnerSpacing;
            // Spacing is applied to the stored scroll view before the page is registered under its
            // index.
            return SetIndexedPage(contentFragment, index);
        }
    }
}
