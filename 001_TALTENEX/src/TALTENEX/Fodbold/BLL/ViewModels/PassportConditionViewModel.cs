/*
 * Shows the privacy policy text and lets the user accept it or mark it as read, or have it
 * emailed. On first resume it loads the conditions when none were supplied, then PublishContent
 * builds the list. The list holds an HTML info box with one action button (email when conditions
 * exist, close otherwise), plus an accept/read button when the user can update and conditions
 * exist. ConfirmImpl saves the read state and closes the view on success; SendConditionsImpl
 * emails the policy to the current person.
 */
using System;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using static TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonConfiguration;
using AlreTor.BLL.RxUI;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class PassportConditionViewModel : ViewModelBase
    {
        /// <summary>
        /// Both requests carry the same data; only the page name given to the base constructor
        /// differs.
        /// </summary>
        public class PassportConditionPageRequest : System.AppPageManager.PageRequest
        {
            public PassportConditionPageRequest(Condition condition, string conditionText) : base("PassportConditionPage")
            {
                Condition = condition;
                ConditionText = conditionText;
            }

            public Condition Condition { get; set; }
            public string ConditionText { get; set; }
        }
        public class PassportConditionAcceptPageRequest : System.AppPageManager.PageRequest
        {
            public PassportConditionAcceptPageRequest(Condition condition, string conditionText) : base("PassportConditionAcceptPage")
            {
                Condition = condition;
                ConditionText = conditionText;
            }
            public Condition Condition { get; set; }
            public string ConditionText { get; set; }
        }

        /// <summary>
        /// Shown until conditions are loaded and also when none are available.
        /// </summary>
        public const string NoAvailableConditionsText = "Ingen privatlivspolitik tilgængelig i øjeblikket!";
        /// <summary>
        /// Evaluated once, when the view model is created, so a later login does not change it.
        /// </summary>
        public bool CanUpdate { get; set; } = AuthorizationUtils.IsUserLoggedIn();

        public Condition Conditions
        {
            get => conditions;
            set => this.RaiseAndSetIfChanged(ref conditions, value);
        }

        public string ConditionMainText
        {
            get => conditionMainText;
            set => this.RaiseAndSetIfChanged(ref conditionMainText, value);
        }

        public ServicePostState ConfirmState
        {
            get => confirmState;
            set => this.RaiseAndSetIfChanged(ref confirmState, value);
        }

        public bool? IsPassportActive
        {
            get => isPassportActive;
            set => this.RaiseAndSetIfChanged(ref isPassportActive, value);
        }
        /// <summary>
        /// A null IsPassportActive counts as not active, so the button reads "Accepter" until the
        /// status is known to be true.
        /// </summary>
        public string SubmitButtonText => !IsPassportActive.IsTrue() ? "Accepter" : "Læst";
        public bool IsAccepted { get; set; }

        /// <summary>
        /// The status is fetched only for a positive user id and only while no value has been
        /// loaded yet.
        /// </summary>
        private bool ShouldLoadPassportActiveStatus => AuthorizationUtils.LocalUser.UserID > 0 && !isPassportActive.HasValue;

        /// <summary>
        /// Each access builds a new command, so callers run it right away rather than holding the
        /// instance.
        /// </summary>
        public ReactiveCommand<Unit, bool> Confirm => ReactiveCommand.CreateFromTask(() => ConfirmImpl());

        public ReactiveCommand<Unit, bool> SendConditions => ReactiveCommand.CreateFromTask(() => SendConditionsImpl());
        private string conditionMainText = NoAvailableConditionsText;
        private Condition conditions;
        private ServicePostState confirmState;
        private bool? isPassportActive;

        public PassportConditionViewModel(PageMode mode)
        {
            PageMode = mode;
            ViewModelProvider.Instance.Set(RuntimeID, this);
            AnalyticsTrackingSegment = TrackingAppSegment.FP;
        }

        public override void OnAssociatedViewStart()
        {
            if (PageMode == PageMode.FlexibleController)
            {
                InitPageHeaderItems();
            }
        }

        public override async void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // Loading happens only on the first resume; later resumes keep the list already built.
            if (firstResume)
            {
                // A Conditions value set before the first resume skips the fetch.
                if ( Conditions == null) 
                {
                    IsBusy = true;
                    (Conditions, ConditionMainText) = await PassportUtils.GetConditions();
                }                
                PublishContent();
            }
        }

        /// <summary>
        /// The null check makes this run at most once per view model.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null)
            {
                return;
            }

            List<TileModel> items = [];
            var phConfig = new PageHeaderConfiguration { Title = TXT.Get("terms_and_conditions") };

            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = phConfig
            });

            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });

            PageHeaderItems = items;
        }

        private async void PublishContent()
        {
            // The active status is awaited before the buttons are built so SubmitButtonText
            // already reflects it.
            if (ShouldLoadPassportActiveStatus)
            {
                var (_, isActive) = await PassportUtils.GetPassportIsActive();
                IsPassportActive = isActive;
            }

            List<ButtonConfiguration> actionButtons = [];
            if (Conditions != null)
            {
                actionButtons.Add(new ButtonConfiguration().SetText("Send privatlivspolitik til e-mail").SetSize(SizeCategory.Normal).SetStyle(ColorStyle.BlackGhost).SetButtonAction((IndexPath ip) => SendConditions.Execute().Subscribe()));
            }
            else
            {
                actionButtons.Add(new ButtonConfiguration().SetText(TXT.Close).SetSize(SizeCategory.Normal).SetStyle(ColorStyle.BlackGhost).SetButtonAction((IndexPath ip) => RequestCloseView()));
            }

            List<ListItemModel> items = [new ListItemModel
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = ConditionMainText,
                TileConfiguration = new BLL.ControlConfiguration.InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                {
                    
                    AlignBaseStackViewUnderLabel = true,
                    ShowVisualClickEffect = false,
                    IsHtml = true,
                    LeftSideImage = null,
                    ActionButtonConfigurations = actionButtons.ToArray(),
                    ActionButtonsOrientation = Orientation.Vertical,
                    UnderlyingViewModelProviderId = RuntimeID
                }
            }];
           

            // Conditions must be non-null here because ConfirmImpl reads Conditions.ID.
            if (CanUpdate && Conditions != null)
            {
                items.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.SimpleButton.ToString(),
                    TileConfiguration = new BLL.ControlConfiguration.SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
                    {
                        ShowVisualClickEffect = false,
                        TileBackgroundColor = AlreTor.BLL.Drawing.ColorInfo.Transparent,
                        ButtonConfiguration = new BLL.ControlConfiguration.ButtonConfiguration().SetText(SubmitButtonText).SetStyle(ColorStyle.Primary).SetSize(SizeCategory.Large).SetAction(() => Confirm.Execute().Subscribe()).SetAlignment(Alignment.Center).SetTopMargin(20)
                    }
                });
            }

            // Clears the busy flag raised in OnAssociatedViewResume once the list is ready.
            IsBusy = false;
            FlatListItems = items;
        }
  
        /// <summary>
        /// ConfirmState moves from Executing to success or failure after a 250 ms pause and the
        /// save call; the command result is false in both cases, and IsAccepted carries the
        /// outcome.
        /// </summary>
        private async Task<bool> ConfirmImpl()
        {
            IsBusy = true;
            ConfirmState = ServicePostState.Executing;
            await Task.Delay(250);
            var status = await ConditionAPI.SaveUserConditionRead(AuthorizationUtils.LocalUser.UserID, Conditions.ID);
            IsBusy = false;
            // A null status is handled like a failed one: alert shown and the view left open.
            if (status != null && status.IsSuccess)
            {
                ConfirmState = ServicePostState.CompleteWithSuccess;
                RequestCloseView();
            }
            else
            {
                ConfirmState = ServicePostState.CompleteWithFailure;
                RxInteraction.Command.ShowAlertDialog("Der skete en fejl under accept af privatlivspolitik!", "Fejl", "OK");

            }
            IsAccepted = ConfirmState == ServicePostState.CompleteWithSuccess;
            return false;
        }

        private async Task<bool> SendConditionsImpl()
        {
            IsBusy = true;
            // In dev debug builds the send is simulated with a two-second spinner and a toast, and
            // the API is not called.
            if (Global.IsDevDebug) //For test
            {
                RxInteraction.Command.ShowHudSpinner();
                await Task.Delay(2000);
                RxInteraction.Command.DismissHud();
                RxInteraction.Command.ShowToast("Email sendt");
                return true;
            }
            RxInteraction.Command.ShowHudSpinner();
            var status = await ConditionAPI.SendConditions(Lib.AppResources.GetCurrentPersonID());
            RxInteraction.Command.DismissHud();
            IsBusy = false;
            if (status != null && status.IsSuccess)
            {
                RxInteraction.Command.ShowToast("Email sendt");
            }
            else
            {
                // With a null status the alert gets a null message.
                RxInteraction.Command.ShowAlertDialog(status?.MessageText, "Fejl", "OK");
            }
            return false;
        }

    }
}
