/*
 * Shows a single thread page whose view model is built either from a ThreadModel or from a thread
 * id, after the page colors, header image and UI features are set. The page lifecycle drives
 * setup. ViewDidLoad adds the navigation buttons and calls SetupRX. Once the page header items are
 * set, InitView builds the optional content header and the recycler view. Once the recycler view
 * is set, the view model's form is initialized. ViewModel.CleanUp runs when the page closes.
 */
using Android.Views;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.UI;
using AlreTor.Analytics;
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.Unions;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.RefereeDialog;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;

namespace TALTENEX.Fodbold.Droid.AppUI.RefereeDialog;

[Page("RefereeDialogPage")]
public class RefereeDialogFragment : FragmentBase, IViewFor<RefereeDialogViewModel>
{
    #region IViewFor

    public RefereeDialogViewModel ViewModel
    {
        get => (RefereeDialogViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (RefereeDialogViewModel)value;
    }

    #endregion IViewFor

    #region Constructors

    /// <summary>
    /// Every public constructor ends here, and a thread id for which HasPositiveValue() holds wins
    /// over the thread object. Mode and UIFeatures are assigned first because both view model
    /// branches copy them into PageMode and AssociatedUIFeatures.
    /// </summary>
    private RefereeDialogFragment(ThreadModel thread = null, int? threadId = null)
    {
        Mode = PageMode.Normal;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        StatusBarStyle = VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference(nameof(RefereeDialog));
        ReceiveGlobalScrollUpdates = true;
        UIFeatures = new[]
        {
            UIFeature.SectionedListView,
            UIFeature.FloatingCommentComposer,
            UIFeature.MediaPicker,
        };

        // The branches differ only in the constructor argument, so any new initializer property
        // must be added to both.
        if (threadId.HasPositiveValue())
            ViewModel = new RefereeDialogViewModel(threadId.Value)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        else
            ViewModel = new RefereeDialogViewModel(thread)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
    }

    /// <summary>
    /// The cast is needed because a bare null would be ambiguous between the two PageRequest
    /// constructors and the private one. The view model therefore gets a null ThreadModel.
    /// </summary>
    public RefereeDialogFragment() : this((ThreadModel)null)
    {
    }

    /// <summary>
    /// The request payload is used as the thread id and the thread object stays null, so the id
    /// branch is taken when HasPositiveValue() holds.
    /// </summary>
    public RefereeDialogFragment(PageRequest<int> pageRequest) : this(null, pageRequest.Payload)
    {
    }

    /// <summary>
    /// Opens the thread carried in the page request payload.
    /// </summary>
    public RefereeDialogFragment(PageRequest<ThreadModel> pageRequest) : this(pageRequest.Payload)
    {
    }

    #endregion Constructors

    #region Lifecycle

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();
    }

    protected override void OnPageHeaderItemsWasSet()
    {
        base.OnPageHeaderItemsWasSet();
        InitView();
    }

    protected override void OnRecyclerViewSet()
    {
        base.OnRecyclerViewSet();
        ViewModel.InitForm();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();
        ViewModel.CleanUp();
    }

    #endregion Lifecycle

    #region Methods

    /// <summary>
    /// The content header is created only when the view model supplies a configuration item.
    /// Otherwise anchor stays null and the recycler view is added with no anchor view.
    /// </summary>
    private void InitView()
    {
        ViewGroup anchor = null;
        
        if (ViewModel.ContentViewHeaderConfigurationItem is not null)
        {
            ContentHeaderView = ContentViewHeaderFactory.Create(Context, BottomContentBackgroundColor);
            // The header starts fully transparent, fills the width at the top of SafeView, and is
            // fixed at 25 px high.
            ContentHeaderView.Alpha = 0;
            SafeView.Add(ContentHeaderView);
            anchor = ContentHeaderView;

            ANLayoutConstraints.Activate(new[]
            {
                ContentHeaderView.ConstrainTop(),
                ContentHeaderView.ConstrainFillWidth(),
                ContentHeaderView.ConstrainHeight(25.Px()),
            });
        }

        // The recycler view is placed against the anchor with offset 0 and uses the bottom content
        // color. No Action<int> callback is passed, unlike the child list pages, so row selection
        // is not forwarded from here.
        RecyclerView = RecyclerViewFactory.Add(SafeView
            , anchor, 0
            , (BottomContentBackgroundColor, true)
            , (Action<int>)null
            , UIFeatures);
    }
    #endregion Methods
}
