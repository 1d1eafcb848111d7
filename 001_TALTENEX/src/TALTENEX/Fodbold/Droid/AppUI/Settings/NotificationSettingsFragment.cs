/*
 * Shows a sectioned list of notification settings, backed by a view model created from the
 * provider id passed to the constructor. ViewDidLoad builds the recycler view, whose row and
 * section-header callbacks only write index values back into the view model. It then calls
 * SetupRX. SetupRXValueObservables keeps its subscriptions in valueObservables and reacts to three
 * view model properties. Two of them are nullable flags used as one-shot triggers that open
 * dialogs. The secondary-email dialog applies the view model's pending communication-type change
 * only after the email update succeeds, and otherwise reverts it.
 */
using Android.Text;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Settings;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.DataSet;
using System;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Threading;
using ReactiveUI;

namespace TALTENEX.Fodbold.Droid.AppUI.Settings
{
    public class NotificationSettingsFragment : FragmentBase, IViewFor<NotificationSettingsViewModel>
    {
        #region Constructors

        public NotificationSettingsFragment(string underlyingViewModelProviderId)
        {
            // The mode and the SectionedListView feature are set before the view model is created,
            // so its initializer picks up both through PageMode and AssociatedUIFeatures.
            this.Mode               = PageMode.PagerChild;
            this.PageBackgroundColor= StyleManager.AppColor.BackgroundGray.Color;

            AddUIFeatures(UIFeature.SectionedListView);

            ViewModel               = new NotificationSettingsViewModel(underlyingViewModelProviderId)
            {
                PageMode            = this.Mode,
                AssociatedUIFeatures= this.UIFeatures
            };
        }
        
        #endregion
        #region Properties

        /// <summary>
        /// A typed view over BaseViewModel. The cast throws InvalidCastException if BaseViewModel
        /// holds any other view model type.
        /// </summary>
        public NotificationSettingsViewModel ViewModel
        {
            get => (NotificationSettingsViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object? IViewFor.ViewModel
        {
            get => ViewModel;
            // The IViewFor setter casts the same way, so assigning an object of another type
            // throws.
            set => ViewModel = (NotificationSettingsViewModel)value;
        }
        #endregion
        #region Overridens

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Every non-null NotificationSettings value rebuilds the tiles on the synchronization
            // context captured when this method runs.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.NotificationSettings)
                    .ObserveOn(SynchronizationContext.Current)
                    .WhereNotNull()
                    .Subscribe(x =>
                    {
                        ViewModel.UpdateTiles();
                    })
            );

            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.NotifyAppNotificationsDisabled)
                    .ObserveOn(SynchronizationContext.Current)
                    .WhereNotNull()
                    .Subscribe(x =>
                    {
                        // Clearing the flag first turns it into a one-shot trigger. The null that
                        // this assignment emits is dropped by WhereNotNull, and setting the flag
                        // again later emits again.
                        ViewModel.NotifyAppNotificationsDisabled = null;
                        ShowNotificationDialog();
                    })
            );

            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.ShowEmailDialog)
                    .ObserveOn(SynchronizationContext.Current)
                    .WhereNotNull()
                    .Subscribe(x =>
                    {
                        ViewModel.ShowEmailDialog = null;
                        ShowSecondaryEmailDialog();
                    })
            );
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            InitView();
            SetupRX();
        }

        #endregion

        #region Methods

        private void InitView()
        {
            // A row tap stores its index path and a section-header tap stores its section index on
            // the view model, which does the actual handling.
            RecyclerView = RecyclerViewFactory.Add(this.SafeView,
                indexPath =>
                {
                    ViewModel.SelectedListIndexPath = indexPath;
                },
                index =>
                {
                    ViewModel.SectionHeaderCollapseToggled = index;
                },
                UIFeatures);
        }

        private void ShowNotificationDialog()
        {
            // "Ok" only closes the dialog. The second action opens the system's app-details
            // settings screen for this app.
            DialogUtils.ShowConfirmation(this.Context,
                "App notifikationer",
                TXT.Get("app_notifikationer_enabled_message"),
                new SSAction("Ok", x => { }),
                new SSAction(TXT.Get("go_to_settings"), x =>
                {
                    var intent = new Android.Content.Intent("android.settings.APPLICATION_DETAILS_SETTINGS");
                    // Builds a package URI from this app's package name, which is how the
                    // app-details intent identifies the app.
                    var uri = Android.Net.Uri.FromParts("package", this.Context.PackageName, null);
                    intent.SetData(uri);
                    SSApplication.CurrentActivity!.StartActivity(intent);
                }));
        }

        private void ShowSecondaryEmailDialog()
        {
            // The three keys are passed together to TXT.Get to form the prompt title.
            var messages = new[] { "specify", "secondary", "email" };
            DialogUtils.ShowPrompt(Context!,
                Resource.Layout.GoOverlayPrompt,
                Resource.Id.message,
                TXT.Get(messages),
                ViewModel.SecondaryEmailDialogMessage,
                TXT.Get("add"),
                TXT.Get("cancel"),
                true,
                async (alert, input) =>
                {
                    // A null result and an unsuccessful one both go to the else branch and revert
                    // the pending change.
                    var result = await ViewModel.SettingsVM.UpdatePersonSecondaryEmail.Execute(input);
                    if (result is { IsSuccess: true })
                    {
                        // Re-sends the pending setting and communication type with the third
                        // element set to true, then clears both so they are not applied again.
                        // Subscribe() is needed because a ReactiveCommand's Execute observable
                        // does nothing until it is subscribed.
                        ViewModel.UpdateNotificationSettingCommunicationType.Execute((ViewModel.PendingNotificationSetting!, ViewModel.PendingCommunicationType!, true)).Subscribe();
                        ViewModel.PendingNotificationSetting = null;
                        ViewModel.PendingCommunicationType = null;
                    }
                    else
                    {
                        ViewModel.ResetCommunicationTypeSettingChanged();
                    }
                }, alert =>
                {
                    // Cancelling the prompt reverts the pending change in the same way as a failed
                    // update.
                    ViewModel.ResetCommunicationTypeSettingChanged();
                },
                InputTypes.TextVariationEmailAddress);
        }

        #endregion
    }
}
