/*
 * Runs the email check that starts the account flow for one role, which is chosen at construction.
 * The role fixes the header title, the help-content key in Url and which dialogs appear.
 * GetHelpAndContinue fetches the help HTML and then calls InitTiles, which builds an intro web
 * tile, an email field and a Send button. Send executes CheckEmailExist. That looks the email up
 * for the role and asks for a password reset, then offers login or the UserAccountInfo page.
 * InitTiles reads HelpContent, so it only works after the fetch has assigned it.
 */
using System;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.Drawing;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL.MenuControl;
using TALTENEX.Fodbold.BLL.Auth;
using System.Reactive;
using static AlreTor.BLL.RxUI.RxInteraction;
using TALTENEX.Fodbold.BLL.Utils;
using AlreTor.BLL.Messaging;

using AlreTor.BLL.ControlConfiguration;

using TALTENEX.Fodbold.BLL.DAL.AppService;
using static AlreTor.BLL.Global;
using ReactiveUI.Fody.Helpers;
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.Media;
using Android.Graphics;
using System.Net.Http;
using System.Reactive.Disposables;




namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class CreateTALTENEXAccountViewModel : ViewModelBase
    {
        /// <summary>
        /// The values 1 to 6 are set explicitly, and selectedType is passed as this enum to
        /// CheckEmailExists, so the service sees whatever those values map to.
        /// </summary>
        public enum CreateTALTENEXAccountType
        {
            Player = 1,
            ContactPerson = 2,
            Coach = 3,
            Leader = 4,
            Fan = 5,
            MultipleRoles = 6
        }
        /// <summary>
        /// Danish label for the page header, read by InitPageHeaderItems. A value outside the six
        /// cases gives an empty title.
        /// </summary>
        private string HeaderTitle
        {
            get
            {
                var text = "";
                switch (selectedType)
                {
                    case CreateTALTENEXAccountType.Player:
                        text = "Fodboldspiller";
                        break;
                    case CreateTALTENEXAccountType.ContactPerson:
                        text = "Forælder/Kontaktperson";
                        break;
                    case CreateTALTENEXAccountType.Coach:
                        text = "Træner";
                        break;
                    case CreateTALTENEXAccountType.Leader:
                        text = "Leder";
                        break;
                    case CreateTALTENEXAccountType.Fan:
                        text = "Fan";
                        break;
                    case CreateTALTENEXAccountType.MultipleRoles:
                        text = "Jeg har flere roller";
                        break;
                    default:
                        break;
                }
                return text;
            }
        }
        /// <summary>
        /// Key sent to the help-content service in GetHelpAndContinue. Coach and Leader both map to
        /// "UserNewCoach", so they get the same help text. An unmatched value gives an empty key.
        /// </summary>
        public string Url
        {
            get
            {
                var text = "";
                switch (selectedType)
                {
                    case CreateTALTENEXAccountType.Player:
                        text = "UserNewPlayer";
                        break;
                    case CreateTALTENEXAccountType.ContactPerson:
                        text = "UserNewParent";
                        break;
                    case CreateTALTENEXAccountType.Coach:
                        text = "UserNewCoach";
                        break;
                    case CreateTALTENEXAccountType.Leader:
                        text = "UserNewCoach";
                        break;
                    case CreateTALTENEXAccountType.Fan:
                        text = "UserNewFan";
                        break;
                    case CreateTALTENEXAccountType.MultipleRoles:
                        text = "UserNewOther";
                        break;
                    default:
                        break;
                }
                return text;
            }
        }
        /// <summary>
        /// Fixed at construction, so the title, help key and dialog branch stay the same for the
        /// life of the view model.
        /// </summary>
        private readonly CreateTALTENEXAccountType selectedType;

        /// <summary>
        /// Only written by the email input's callback in InitTiles, so it stays null until the user
        /// types.
        /// </summary>
        public string EmailInput { get; private set; }
        public ReactiveCommand<Unit, DBReturnStatus> CheckEmailExist { get; set; }
        /// <summary>
        /// Null until GetHelpAndContinue completes; InitTiles dereferences it without a check.
        /// </summary>
        public HelpContentDTO HelpContent;
        private SearchFormListItemTileConfiguration _formConfiguration;
        public CreateTALTENEXAccountViewModel(CreateTALTENEXAccountType type)
        {
            selectedType = type;
            CheckEmailExist = ReactiveCommand.CreateFromTask(_ => CheckEmailExistImpl());
            AnalyticsTrackingSegment = TrackingAppSegment.US;
        }

        /// <summary>
        /// On success this chains straight into a password reset, so an existing account always
        /// gets a reset mail before any dialog is shown. The command always yields null; results
        /// reach the user only through dialogs, and any exception is shown in an error alert after
        /// clearing IsBusy.
        /// </summary>
        private async Task<DBReturnStatus> CheckEmailExistImpl()
        {
            IsBusy = true;

            try
            {
                var dbreturn = await ServiceAPI.User.CheckEmailExists(EmailInput.Replace(" ", ""),selectedType);

                if (dbreturn.IsSuccess)
                {
                    var resetDBReturn = await ResetPasswordImpl();
                    // If the reset is not a success, ResetPasswordImpl has already shown its own
                    // alert. No confirmation dialog appears, and control falls through to clearing
                    // IsBusy.
                    if (resetDBReturn.IsSuccess)
                    {
                        switch (selectedType)
                        {
                            // These three roles get a plain Ok button, which does nothing beyond
                            // closing the dialog, plus a login button.
                            case CreateTALTENEXAccountType.Player:
                            case CreateTALTENEXAccountType.Coach:
                            case CreateTALTENEXAccountType.Leader:
                                ShowConfirmationDialog(dbreturn.MessageText, "Vi har sendt dig en mail!", true, new Command()
                                {
                                    CommandName = TXT.Ok,
                                    CommandAction = new SSAction(x => { })
                                }, new Command()
                                {
                                    CommandName = "Gå til login",
                                    CommandAction = new SSAction(x => {
                                        // Closing the dialog by touching outside it does not count
                                        // as choosing login, so no ShowLoginPresenter message is
                                        // sent.
                                        if (!x.IsCancelledByTouchOutside)
                                        {
                                            RxMessageBus.SendMessage<object>(null, "ShowLoginPresenter");
                                        }
                                    })
                                });
                                break;
                            // These roles are offered profile creation. It opens UserAccountInfo
                            // with the unstripped EmailInput and true, and unlike the login button
                            // it does not check IsCancelledByTouchOutside.
                            case CreateTALTENEXAccountType.ContactPerson:
                            case CreateTALTENEXAccountType.Fan:
                            case CreateTALTENEXAccountType.MultipleRoles:
                                ShowConfirmationDialog(dbreturn.MessageText, "Vi har sendt dig en mail!", true, new Command()
                                {
                                    CommandName = "Opret profil",
                                    CommandAction = new SSAction(x => {
                                        RequestPage(new PageRequest<(string, bool)>("UserAccountInfo")
                                        {
                                            Payload = (EmailInput, true)
                                        });
                                    })
                                }, new Command()
                                {
                                    CommandName = "Gå til login",
                                    CommandAction = new SSAction(x => {
                                        if (!x.IsCancelledByTouchOutside)
                                        {
                                            RxMessageBus.SendMessage<object>(null, "ShowLoginPresenter");
                                        }
                                    })
                                });
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // The lookup failed. "Indtast igen" just closes the dialog so the user can
                    // edit the field. "Opret profil" opens UserAccountInfo with the same payload
                    // as above, but only on a real button press.
                    ShowConfirmationDialog(dbreturn.MessageText, "Vi fandt ikke din e-mailadresse i vores system.", true, new Command()
                    {
                        CommandName = "Indtast igen",
                        CommandAction = new SSAction(x => { })
                    }, new Command()
                    {
                        CommandName = "Opret profil",
                        CommandAction = new SSAction(x => {
                            if (!x.IsCancelledByTouchOutside)
                            {
                                RequestPage(new PageRequest<(string, bool)>("UserAccountInfo")
                                {
                                    Payload = (EmailInput, true)
                                });
                            }
                        })
                    });
                }

                // Reached on every path that did not throw, including a failed reset, so the busy
                // indicator is always cleared.
                IsBusy = false;
                return null;
            }
            catch
            {
                IsBusy = false;
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
                return null;
            }
        }
        /// <summary>
        /// Clears the email the same way as CheckEmailExistImpl and returns the service status. On
        /// a non-success it shows the service's message itself. Exceptions are turned into a
        /// DBReturnStatus rather than rethrown, so CheckEmailExistImpl's catch never sees them.
        /// </summary>
        protected virtual async Task<DBReturnStatus> ResetPasswordImpl()
        {
            try
            {
                IsBusy = true;
                var dbReturn = await ServiceAPI.User.ResetUserPassword(EmailInput.Replace(" ", ""));
                // Clears the busy flag that both this method and CheckEmailExistImpl set, before
                // any alert is shown.
                IsBusy = false;

                if (!dbReturn.IsSuccess)
                {
                    ShowAlertDialog(dbReturn.MessageText, TXT.Get("error"), TXT.Get("ok"));
                }

                return dbReturn;
            }
            catch (Exception e)
            {
                IsBusy = false;

                return DBReturnStatus.FromException(e);
            }
        }
        #region ViewModelBase
        /// <summary>
        /// Two header tiles in display order: a floating header titled with HeaderTitle, then a
        /// gray content header.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            var pageItems = new List<TileModel>();

            PageHeaderConfiguration pageHeaderConfiguration = new PageHeaderConfiguration
            {
                Title = HeaderTitle
            };

            pageItems.Add(
                new TileModel
                {
                    CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                    Extras = pageHeaderConfiguration
                }
            );

            pageItems.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });

            PageHeaderItems = pageItems;
        }

        /// <summary>
        /// This is async void, so callers cannot await it, and an exception from the fetch is not
        /// caught here. The tiles are only built once the help content for this platform, app
        /// version and Url has arrived.
        /// </summary>
        public async void GetHelpAndContinue()
        {
                HelpContent = await ServiceAPI.HelpContent.GetHelpContent((int)AppPlatform, AppVersion.ToString(), Url);
                InitTiles();
        }

        /// <summary>
        /// Needs HelpContent to be set, otherwise the first line throws. Call it through
        /// GetHelpAndContinue unless the content is already present.
        /// </summary>
        public void InitTiles()
        {
            // Only bare "<p>" tags are restyled: "<p>Hej</p>" becomes "<p style='line-height: 1.8;
            // margin: 0;'>Hej</p>", while a tag such as "<p class='x'>" is left unchanged.
            var text = HelpContent.Content.Replace("<p>","<p style='line-height: 1.8; margin: 0;'>");
            var introField = new ListItemModel
            {
                CellIdentifier = TileIdentifier.ListItemWeb.ToString(),
                TileConfiguration = new ListItemWebTileConfiguration(text,HelpContent.BaseUrl)
                {
                    ShowVisualClickEffect = false,
                    RenderStatic = true,
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                },
            };

            // Bound to this view model through RuntimeID, as the button tile is.
            _formConfiguration = new SearchFormListItemTileConfiguration(TileIdentifier.SearchFormListItem)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                ShowVisualClickEffect = false,
                TileBackgroundColor = ColorInfo.Transparent,
                Controls = new AlreTor.BLL.ControlConfiguration.IControlConfiguration[]
               {                  
                    new TextInputConfiguration("emailadresseText",TXT.Get("emailaddress"),(s)=>EmailInput = s)
                    {
                        PresentationMode = PagePresentationMode.Present,
                        PageTitle = TXT.Get("emailaddress"),
                        EditMode = TextInputConfiguration.EditModes.Inline,
                        PageDescription = "Angiv din emailadresse",
                        IsLastFocusableElement = true,
                        IsEmail = true
                    }
               }
            };

            var searchSection = new ListItemModel
            {
                CellIdentifier = TileIdentifier.SearchFormListItem.ToString(),
                TileConfiguration = _formConfiguration,
                CellBackgroundColor = ColorInfo.Transparent,
            };

            var buttonConfiguration = new ButtonConfiguration()
                                .SetText("Send")
                                .SetSize(SizeCategory.Large)
                                .SetAlignment(Alignment.Center)
                                .SetTopMargin(10)
                                .SetRightMargin(0)
                                .SetBottomMargin(10)
                                .SetLeftMargin(0)
                                .SetAction(() =>
                                {
                                    // Subscribe is what starts the command. Its result is always
                                    // null and is discarded, because feedback reaches the user
                                    // through dialogs.
                                    CheckEmailExist.Execute().Subscribe();
                                });
            buttonConfiguration.SetStyle(ButtonConfiguration.ColorStyle.Primary);

            var buttonSection = new ListItemModel
            {
                CellIdentifier = TileIdentifier.SimpleButton.ToString(),
                TileConfiguration = new SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
                {
                    ShowVisualClickEffect = false,
                    TileBackgroundColor = ColorInfo.Transparent,
                    ButtonConfiguration = buttonConfiguration,
                    UnderlyingViewModelProviderId = RuntimeID
                },
                SectionHeaderConfiguration = new ListSectionHeaderConfiguration() { IgnoreTitle = true }
            };

            var sectionItems = new List<ListItemModel>{introField,
                searchSection,
                buttonSection
            };

            // One section holding the intro text, the email form and the Send button, in that
            // order.
            SectionedListItems = new List<List<ListItemModel>> { sectionItems };
        }
        #endregion
    }
}
