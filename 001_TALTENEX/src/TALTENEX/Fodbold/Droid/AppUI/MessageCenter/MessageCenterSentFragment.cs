/*
 * Lists the messages the user has sent, as a child page of a pager with a sectioned list whose
 * selection is passed to the view model. Tapping a sent message opens it in
 * MessageCenterMessageFragment, and tapping the fetch-forward item calls Forward on the view
 * model's ListRefresh. The view model's CleanUp runs when the page closes.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.MessageCenter;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter;

public class MessageCenterSentFragment : FragmentBase, IViewFor<MessageCenterSentViewModel>
{
    public new MessageCenterSentViewModel ViewModel
    {
        get => (MessageCenterSentViewModel)BaseViewModel;

        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (MessageCenterSentViewModel)value;
    }

    public MessageCenterSentFragment()
    {
        // Mode and UIFeatures are set before the view model is created so they can be copied into
        // it.
        Mode = PageMode.PagerChild;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

        AddUIFeatures([UIFeature.SectionedListView, UIFeature.NestedFloatingMenu]);

        ViewModel = new MessageCenterSentViewModel
        {
            PageMode = Mode, AssociatedUIFeatures = UIFeatures
        };
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        InitView();
        SetupRX();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();

        ViewModel?.CleanUp();
    }

    private void InitView()
    {
        // The list is added to SafeView; taps only set SelectedListIndexPath on the view model.
        RecyclerView = RecyclerViewFactory.Add(SafeView, ip =>
        {
            ViewModel.SelectedListIndexPath = ip;
        }, UIFeatures);
    }

    /// <summary>
    /// Items that are neither a sent message nor a fetch-forward item are ignored.
    /// </summary>
    protected override void OnListItemSelected(ListItemModel listItem)
    {
        if (listItem.Data is MessageSentModel messageSent)
        {
            new MessageCenterMessageFragment(messageSent).Push();
        }
        else if (listItem.IsFetchForwardItem)
        {
            ViewModel.ListRefresh.Forward();
        }
    }
}
