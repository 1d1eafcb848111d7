/*
 * View model for the message settings screen. Construction starts an asynchronous team lookup for
 * the current person, registers the instance with ViewModelProvider under its RuntimeID and sets
 * the analytics segment. The page header is a dynamic header, a two-tab bar and a gray content
 * header; once it is built, a person who is not a coach is moved to the second tab. A header
 * button either opens secondary email options or clears the stored secondary email through
 * UpdatePersonSecondaryEmail, which on success updates local user data and refreshes the header
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using static TALTENEX.Fodbold.BLL.Lib;



namespace TALTENEX.Fodbold.BLL.ViewModels.Settings
{
    public class SettingsViewModel : ViewModelBase
    {
        private List<HOTeamDTO> _teams;
        public List<HOTeamDTO> Teams
        {
            get => _teams;
            // The setter raises a change notification only when the reference differs.
            set => this.RaiseAndSetIfChanged(ref _teams, value);
        }
        public bool IsCoach
        {
            // True only when at least one team has the Coach role; a null Teams list gives false.
            get => Teams?.Any(t => t.Role == HOTeamDTO.TeamRole.Coach) == true;
        }
        public SettingsViewModel()
        {
            ViewTitle = "Besked-\nindstillinger";
            GetPersonTeams();
            ViewModelProvider.Instance.Set(RuntimeID, this);

            AnalyticsTrackingSegment = TrackingAppSegment.IS;
        }


        #region Reactive Commands

        public ReactiveCommand<string, DBReturnDTO?> UpdatePersonSecondaryEmail => ReactiveCommand.CreateFromTask<string, DBReturnDTO?>(UpdatePersonSecondaryEmailImpl);
        private async Task<DBReturnDTO?> UpdatePersonSecondaryEmailImpl(string email)
        {
            try
            {
                // Rejects blank input and strings that are not email addresses, unless the string
                // is a GUID: e.g. "" or "abc" shows the alert and returns null, while a GUID
                // passes.
                if (email.IsNullEmptyOrWhiteSpace() || email.HasVisibleCharacters() && email.IsEmail() == false)
                {
                    if (email.IsGuid() == false)
                    {
                        ShowAlertDialog("Du skal angive en gyldig email adresse");
                        return null;
                    }
                }

                // A GUID acts as the clear signal: it is sent as an empty email, and on success
                // the local account is set to empty as well.
                if (email.IsGuid())
                {
                    email = "";
                }


                DBReturnDTO? result = await ServiceAPI.Person.UpdateSecondaryEmail(AppResources.GetCurrentPersonID(), email);

                // Only a parsed response is inspected; a null or unparsed one falls through to the
                // generic error below.
                if (result is {Parsed: true})
                {
                    if (result.IsSuccess)
                    {
                        // Opdaterer lokal personinformation og allokerer
                        UserAccount.SetSecondaryEmail(email);
                        // Local account data is written first, and the header buttons are
                        // refreshed after a 250 ms pause; GetDynamicButtonGroups reads the
                        // secondary email from UserAccount.
                        AuthorizationUtils.UpdateLocals();

                        // Opdaterer i menu
                        await Task.Delay(250);
                        UpdateDynamicHeaderButtons();
                    }
                    else
                    {
                        ShowAlertDialog(result.Message, TXT.Error, TXT.Ok);
                    }

                    return result;
                }

                // Hvis result null eller parsed false
                ShowAlertDialog(TXT.Get("update_error"), TXT.Get("error"), TXT.Get("ok"));
                // Callers receive a failure result rather than null here, unlike on the validation
                // path.
                return DBReturnDTO.FromException(new Exception("NullResponse"));

            }
            catch (Exception e)
            {

                // Exceptions are converted into a failure result without showing a dialog.
                return DBReturnDTO.FromException(e);
            }
        }

        #endregion


        #region ViewModelBase

        public override void OnAssociatedViewResume(bool firstResume)
        {
            // Local authorization data is refreshed before the base resume handling runs.
            AuthorizationUtils.UpdateLocals();

            base.OnAssociatedViewResume(firstResume);
        }

        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null)
                return;

            List<TileModel> items = new List<TileModel>();

            DynamicHeaderConfiguration headerConfig = new DynamicHeaderConfiguration()
            {
                Title = "Besked-\nindstillinger"
            };
            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.DynamicHeader.ToString(),
                Extras = headerConfig
            });

            TabBarConfiguration tabBarConfig = new TabBarConfiguration();
            List<SSMenuControlItemModel> tabbarItems = new()
            {
                new SSMenuControlItemModel()
                    .SetIndexPath(0)
                    .SetIcon(new ImageReference("MO_Inbox_80", ImageReference.ReferenceType.EmbeddedResource))
                    .SetTitle("Til beskedcenteret")
                    .SetTitleFont(AppResources.GetTabBarFont())
                    .SetVerticalSpacing(5)
                    .SetItemClicked((item) => { tabBarConfig.ItemClicked(item); }),

                new SSMenuControlItemModel()
                    .SetIndexPath(1)
                    .SetIcon(new ImageReference("Send_80", ImageReference.ReferenceType.EmbeddedResource))
                    .SetTitle("Fra beskedcenteret")
                    .SetTitleFont(AppResources.GetTabBarFont())
                    .SetVerticalSpacing(5)
                    .SetItemClicked((item) => { tabBarConfig.ItemClicked(item); }),
            };

            tabBarConfig.ItemModels = tabbarItems.ToArray();
            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfig
            });

            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });

            PageHeaderItems = items;

            // Runs after PageHeaderItems is assigned; it is async void, so header building does
            // not wait for the tab switch.
            CheckInitialTab();
        }


        protected override List<DynamicButtonGroupModel> GetDynamicButtonGroups()
        {
            // The email is read once when the groups are built; the button's action uses this
            // captured value.
            string secondaryEmail = UserAccount.GetSecondaryEmail();

            return new List<DynamicButtonGroupModel>
            {
                new DynamicButtonGroupModel
                {
                    Buttons = new List<DynamicButtonModel>
                    {
                        new DynamicButtonModel
                        {
                            Title = secondaryEmail.HasVisibleCharacters()
                                ? "Fjern sekundær emailadresse"
                                : "Angiv sekundær emailadresse",
                            Subtitle = secondaryEmail.HasVisibleCharacters() ? secondaryEmail : null,
                            Icon = "ic_unread_36pt",
                            Action = () =>
                            {
                                // Without an address, the action only broadcasts a
                                // "SecondaryEmailOptions" message with a null payload.
                                if (secondaryEmail.HasVisibleCharacters() == false)
                                {
                                    MessageBus.Current.SendMessage<object>(null, "SecondaryEmailOptions");
                                    return;
                                }

                                // With an address, a fresh GUID asks the command to clear it;
                                // ReactiveUI commands run only once their Execute observable is
                                // subscribed.
                                UpdatePersonSecondaryEmail.Execute(Guid.NewGuid().ToString()).Subscribe();
                            }
                        }
                    }
                }
            };
        }

        #endregion


        #region General

        private async void CheckInitialTab()
        {
            // IsCoach is false while Teams is still null, so before the team request completes
            // this also selects tab index 1.
            if (IsCoach == false)
            {
                await Task.Delay(100);
                RequestPagerItem(1);
            }
        }

        private void GetPersonTeams()
        {
            IsBusy = true;
            HOTeamDTO dto = new HOTeamDTO();
            IDisposable subscription = null;
            // Completion and failure events are merged so the first of either clears IsBusy and
            // disposes the subscription; only OnComplete stores the team list.
            subscription = Observable.Merge(
                    Observable.FromEventPattern<DtoEventArgs>(dto, nameof(dto.OnComplete)),
                    Observable.FromEventPattern<DtoEventArgs>(dto, nameof(dto.OnFailure))
                )
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(result =>
                {
                    IsBusy = false;
                    if (result.EventArgs.EventName == "OnComplete")
                    {
                        Teams = dto.ListOutput;
                    }

                    // The null check covers an event raised before Subscribe has returned and
                    // assigned subscription.
                    subscription?.Dispose();
                });

            // The request starts only after the subscription is in place, so neither event is
            // missed.
            dto.GetHOTeams(AuthorizationUtils.LocalPerson.ID);
        }

        #endregion

    }
}
