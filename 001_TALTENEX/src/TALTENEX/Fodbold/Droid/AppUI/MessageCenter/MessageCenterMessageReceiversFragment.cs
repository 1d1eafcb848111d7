/*
 * Shows the receivers of a sent message as a flat list, in an edit-style page titled with the
 * string passed to the base constructor. The constructor hands the receiver list to a new view
 * model. ViewDidLoad then sets the gray background, wires the Rx bindings and has the view model
 * build its tiles.
 */
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.MessageCenter;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using System.Collections.Generic;
using System.Reactive.Linq;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Club;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter;

public class MessageCenterMessageReceiversFragment : EditPageFragmentBase, IViewFor<MessageCenterMessageReceiversViewModel>
{
    private List<MessageSentRecieverDTO> receivers;

    /// <summary>
    /// The setter casts, so assigning any other view model type throws InvalidCastException.
    /// </summary>
    object IViewFor.ViewModel
    {
        get => BaseViewModel;
        set => BaseViewModel = (MessageCenterMessageReceiversViewModel)value;
    }

    public new MessageCenterMessageReceiversViewModel ViewModel
    {
        get => (MessageCenterMessageReceiversViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    /// <summary>
    /// Sets the gray bottom background and adds FlatListView so the receivers render as a flat list
    /// rather than sections.
    /// </summary>
    public MessageCenterMessageReceiversFragment(List<MessageSentRecieverDTO> receivers) : base("Modtagere")
    {
        this.receivers = receivers;

        ViewModel = new MessageCenterMessageReceiversViewModel(receivers);

        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        AddUIFeature(UIFeature.FlatListView);
    }

    /// <summary>
    /// Leaves ViewModel unset; ViewDidLoad calls InitTiles on it, so it must be assigned first.
    /// </summary>
    public MessageCenterMessageReceiversFragment()
    {
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        View.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);

        InitView();
        SetupRX();
        // Tiles are requested last, after SetupRX has bound the view.
        ViewModel.InitTiles();
    }

    private void InitView()
    {
    }
}
