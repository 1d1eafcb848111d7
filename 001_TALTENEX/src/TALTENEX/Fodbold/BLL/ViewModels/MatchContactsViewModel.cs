/*
 * Loads the contact persons for one match and turns them into a grouped list for display. The
 * constructor stores the match, pool, row, team and stadium identifiers and creates
 * GetMatchContacts, whose task passes all of them to the match service. On a parsed result each
 * contact gets a GroupName, the contacts are wrapped into sections by that name, and each item
 * gets a title, one subtitle line and call, email and SMS actions. A result that is not parsed
 * sets UserContentError instead, and any exception clears IsBusy and returns null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ReactiveUI.Fody.Helpers;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI;
using System.Reactive;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.ErrorHandling;
using API = TALTENEX.Fodbold.BLL.DAL.AppService.API;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchContactsViewModel : ViewModelBase
    {
        /// <summary>
        /// These identifiers are read only in GetMatchContactsImpl, which forwards them unchanged
        /// to the service call.
        /// </summary>
        private readonly int matchId;
        private readonly int poolId;
        private readonly int rowId;
        private readonly int homeTeamId;
        private readonly int awayTeamId;
        private readonly int stadiumId;
        private readonly bool isRefMatch;

        private List<MatchContactDTO> contacts;
        public List<MatchContactDTO> Contacts
        {
            get => contacts;
            set => this.RaiseAndSetIfChanged(ref contacts, value);
        }

        public ReactiveCommand<Unit, Unit> FetchContactsCommand { get; private set; }

        public ReactiveCommand<Unit, List<MatchContactDTO>> GetMatchContacts { get; private set; }

        public int MatchId => matchId;

        public MatchContactsViewModel(int matchId, int poolId, int rowId, int homeTeamId, int awayTeamId, int stadiumId, bool isRefMatch = false, bool openedFromTeamCard = false)
        {
            this.matchId = matchId;
            this.poolId = poolId;
            this.rowId = rowId;
            this.homeTeamId = homeTeamId;
            this.awayTeamId = awayTeamId;
            this.stadiumId = stadiumId;
            this.isRefMatch = isRefMatch;

            UserAccount.GetFirst();
            GetMatchContacts = ReactiveCommand.CreateFromTask(GetMatchContactsImpl);

            // When opened from a team card, screen tracking is manual and no segment or match
            // parameter is added; otherwise tracking is automatic and tagged with the match id.
            if (openedFromTeamCard)
            {
                AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
            }
            else
            {
                AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Auto;
                AnalyticsTrackingSegment = TrackingAppSegment.TU;
                AddAnalyticsTrackingParameter("Match", matchId);
            }
        }

        private async Task<List<MatchContactDTO>> GetMatchContactsImpl()
        {
            try
            {
                // IsBusy is cleared right after the await and again in the catch block, so the
                // busy state ends whether the call parses, fails to parse or throws.
                IsBusy = true;

                var serviceResult = await API.ServiceAPI.Match.GetMatchContacts(this.matchId, this.poolId, this.rowId, this.homeTeamId, this.awayTeamId, this.stadiumId, this.isRefMatch);

                IsBusy = false;
                if (serviceResult.Parsed)
                {
                    Contacts = serviceResult.ListOrDefault;
                    // A contact whose RoleShortName is empty or whitespace only is grouped under
                    // the "others" text, so every contact gets a non-blank GroupName before the
                    // list is wrapped.
                    if (Contacts.NotNullAndAny())
                        Contacts.ForEach(x =>
                        {
                            if (x.RoleShortName.HasVisibleCharacters())
                                x.GroupName = x.RoleShortName;
                            else x.GroupName = TXT.Get("others");
                        });
                    List<List<ListItemModel>> sections = new List<List<ListItemModel>>();
                    if (!Contacts.NullOrEmpty())
                    {
                        TileIdentifier tileIdentifier = TileIdentifier.ContactPersonListItem;
                        // Sections are built by grouping on the property named by the string
                        // "GroupName", so that property must be filled in first, as the loop above
                        // does.
                        sections = Contacts.Wrap("GroupName", tileIdentifier, new ListItemTileConfiguration(tileIdentifier) { ShowVisualClickEffect = false });
                        sections.Flatten().ForEach(x =>
                        {
                            var contact = (MatchContactDTO)x.Payload;
                            x.Title = contact.Person?.FullName;
                            var subtitle = new List<TextRow>();
                            // The assignment name is preferred over the role name; if neither has
                            // visible characters, the item gets an empty subtitle array.
                            if (contact.AssignmentName.HasVisibleCharacters()) subtitle.Add(new TextRow(contact.AssignmentName));
                            else if (contact.RoleName.HasVisibleCharacters()) subtitle.Add(new TextRow(contact.RoleName));
                            x.TextDetails = subtitle.ToArray();
                            x.ShowVisualClickEffect = false;
                            // Each callback receives an index path rather than the captured
                            // contact and looks the payload up again through ListItemPayloadAt. It
                            // does nothing when no payload is found, and the email action also
                            // needs a Person.
                            x.TileConfiguration = ContactPersonListItemTileConfiguration.Create(x, contact, this.RuntimeID,
                            indexPath =>
                            {
                                var payload = ListItemPayloadAt<MatchContactDTO>(indexPath);
                                if (payload != null)
                                    RequestPhoneDialer(payload.PhoneNumbers());
                            },
                            indexPath =>
                            {
                                var payload = ListItemPayloadAt<MatchContactDTO>(indexPath);
                                if (payload?.Person != null)
                                    RequestEmailSender(null, payload.Person.Email);
                            }, indexPath =>
                            {
                                var payload = ListItemPayloadAt<MatchContactDTO>(indexPath);
                                if (payload != null)
                                    RequestSMSComposer(payload.PhoneNumbers());
                            });
                            x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                            {
                                IgnoreTitle = false,
                                Title = contact.RoleShortName
                            };
                        });
                    }
                    else
                    {
                        // A null or empty contact list is shown as a single no-data placeholder
                        // section rather than an empty list.
                        sections = ListItemModelFactory.NoDataDescription.SectionedList();
                    }
                    SectionedListItems = sections;
                }
                else
                {
                    // When the service gives no error of its own, a generic data transfer message
                    // is shown.
                    UserContentError = serviceResult.Error ?? new ErrorInfo(TXT.DataTransferErrorMessage);
                }
                // The command returns the service's List as received, including on the unparsed
                // path, while the view shows the sections assigned above.
                return serviceResult.List;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }
    }
}
