/*
 * Shows a page for choosing message recipients, with a filter form above a results list. On load
 * it builds one view model from the composer configuration and the list of recipients already
 * chosen, and hands that view model to both views. Tapping the close button, which is set to
 * submit mode, first runs the caller's willClose callback and then the base close. When the page
 * closes, the view model is cleaned up.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using System;
using System.Collections.Generic;
using static AlreTor.BLL.CurrentPlatform.ConstraintExtensions;
using static AlreTor.BLL.CurrentPlatform.ViewGroupExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.MessageCenter;

public class MessageCenterSearchRecipientsFragment : EditPageFragmentBase {
    private MessageCenterSearchRecipientsHOFormView _filterView;
    private MessageCenterSearchRecipientsResultView _resultView;
    private MessageCenterSearchRecipientsViewModelHO _searchRecipientsViewModel;
    private readonly MessageCenterComposerConfiguration _configuration;
    private readonly List<MessageReceiverDTO> _selectedRecipients;
    private readonly Action willClose;

    public MessageCenterSearchRecipientsFragment(MessageCenterComposerConfiguration configuration, List<MessageReceiverDTO> selectedRecipients, Action willClose) : base(TXT.Get("choose", "receivers")) {
        _configuration = configuration;
        _selectedRecipients = selectedRecipients;
        this.willClose = willClose;
    }

    public MessageCenterSearchRecipientsFragment() {
    }

    public override void ViewDidLoad() {
        // The close button mode is set before the base load step, and the views are built after
        // it.
        CloseButtonMode = PresentedPageCloseButtonMode.Submit;
        base.ViewDidLoad();
        InitView();
    }

    protected override void ViewWillClose() {
        base.ViewWillClose();
        // The null check covers a page that closes before InitView has created the view model.
        _searchRecipientsViewModel?.CleanUp();
    }

    protected override void OnCloseButtonTouched() {
        // The caller's callback runs before the base close handling.
        willClose?.Invoke();
        base.OnCloseButtonTouched();
    }

    private void InitView() {
        // The configuration is cast to the HO subtype, so passing any other configuration type
        // throws here.
        _searchRecipientsViewModel = new MessageCenterSearchRecipientsViewModelHO((MessageCenterComposerConfigurationHO)_configuration, _selectedRecipients);
        _resultView = new MessageCenterSearchRecipientsHOResultView(Context, _searchRecipientsViewModel);
        SafeView.Add(_resultView);
        _filterView = new MessageCenterSearchRecipientsHOFormView(Context, _searchRecipientsViewModel);
        // The filter view is added after the results and given an elevation of 1, so it draws
        // above the results list.
        _filterView.Elevation = 1.Px();
        SafeView.Add(_filterView);
        _filterView.StartView();
        // The filter sits 60 from the top and wraps its content. The results fill the remaining
        // space below it.
        ANLayoutConstraints.Activate(
            _filterView.ConstrainTop(60.Px()),
            _filterView.ConstrainFillWidth(),
            _filterView.ConstrainWrapHeight(),
            _resultView.ConstrainFilledBelow(_filterView),
            _resultView.ConstrainFillWidth()
            );
    }
}
