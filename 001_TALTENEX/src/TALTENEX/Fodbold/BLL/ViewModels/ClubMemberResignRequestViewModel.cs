/*
 * Drives a screen where a club member asks to resign from one or more sports types of a club. The
 * constructor wires two reactive commands. Loading the sports types preselects the club's own
 * type, and every change to SelectedSportTypes rebuilds the display text. Sending checks the
 * selection, posts the request, then refetches the person's clubs and announces the refreshed
 * entry. SportsTypes must be loaded before PickSportsType runs, because that method enumerates the
 * list directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;

using ReactiveUI;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Auth;

using AlreTor.BLL;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class ClubMemberResignRequestViewModel : ViewModelBase
    {
        /// <summary>
        /// The member's club entry. Its KOId, MemberId, Id and SportsType feed every API call and
        /// the matching of refreshed data.
        /// </summary>
        readonly ClubMemberModel club;
        List<SportsType> sportsTypes;
        string selectedSportsTypeDisplayText;
        bool isBusyGettingSportsTypes;
        string comments;
        DBReturnStatus sendResult;

        /// <summary>
        /// Raised with true and the refreshed club only when the send succeeds and the follow-up
        /// club fetch parses. Raised with false and null when the send result is null or
        /// unsuccessful.
        /// </summary>
        public EventHandler<Tuple<bool, ClubMemberModel>> DidSend;

        public string ClubName => club.Name;

        public List<SportsType> SportsTypes
        {
            get => sportsTypes;
            set => this.RaiseAndSetIfChanged(ref sportsTypes, value);
        }

        public string SelectedSportsTypeDisplayText
        {
            get => selectedSportsTypeDisplayText;
            set => this.RaiseAndSetIfChanged(ref selectedSportsTypeDisplayText, value);
        }

        public bool IsBusyGettingSportsTypes
        {
            get => isBusyGettingSportsTypes;
            set => this.RaiseAndSetIfChanged(ref isBusyGettingSportsTypes, value);
        }

        public string Comments
        {
            get => comments;
            set => this.RaiseAndSetIfChanged(ref comments, value);
        }

        public DBReturnStatus SendResult
        {
            get => sendResult;
            set => this.RaiseAndSetIfChanged(ref sendResult, value);
        }

        public ReactiveCommand<Unit, DBReturnStatus> SendRequest { get; private set; }

        public ReactiveCommand<Unit, List<SportsType>> GetPlayerClubSportsType { get; private set; }

        /// <summary>
        /// The picker callback and the loader both check before adding, so this collection holds no
        /// duplicates. Its changes drive SelectedSportsTypeDisplayText through the constructor's
        /// handler.
        /// </summary>
        public ObservableCollection<SportsType> SelectedSportTypes { get; set; } = new ObservableCollection<SportsType>();

        public void PickSportsType()
        {
            var items = new List<PickerSheetListItemModel>();

            var localSportsTypes = SportsTypes;
            localSportsTypes.ForEach(x =>
            {
                // Each item carries its SportsType as Payload, so the selection callback can
                // recover it from the item passed back.
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (a) =>
                    {
                        var sportsType = (PickerSheetListItemModel)a;
                        var selectedItem = sportsType?.Payload as SportsType;
                        // Picking only adds to the selection and never removes from it. A type
                        // that is already chosen is ignored.
                        if (selectedItem != null && !SelectedSportTypes.Contains(selectedItem))
                        {
                            SelectedSportTypes.Add(selectedItem);
                        }
                    }
                });
            });


            // The starting index is the first type not yet selected, or -1 when all are selected.
            // For example, types [A, B, C] with A selected give index 1.
            RequestPickerSheet
            (
                TXT.Get("pick", "team"),
                items.ToArray(),
                localSportsTypes.FindIndex(x =>
                {
                    return !SelectedSportTypes.Contains(x);
                })
            );
        }

        public ClubMemberResignRequestViewModel(ClubMemberModel club)
        {
            this.club = club;

            SendRequest = ReactiveCommand.CreateFromTask(_ => SendRequestImpl());
            GetPlayerClubSportsType = ReactiveCommand.CreateFromTask(_ => GetPlayerClubSportsTypeImpl());

            ViewTitle = "Anmod om udmeldelse";

            // Rejoins the names on every change, so A and B give "A, B". An empty collection falls
            // back to the placeholder text.
            SelectedSportTypes.CollectionChanged += (s, e) =>
            {
                var displayTexts = SelectedSportTypes.Select(x => x.Name).ToArray();

                if (displayTexts.NotNullAndAny())
                    SelectedSportsTypeDisplayText = string.Join(", ", displayTexts);
                else
                    SelectedSportsTypeDisplayText = "Vælg sportsgren";
            };
        }

        async Task<DBReturnStatus> SendRequestImpl()
        {
            // The single 0 ID stands for "nothing chosen".
            var sportIDs = new int[] { 0 };
            if (SelectedSportTypes.NotNullAndAny())
            {
                sportIDs = SelectedSportTypes.Select(x => x.ID).ToArray();
            }

            // The alert fires only when there were types to pick. If the loaded list is empty or
            // null, the request is sent with the placeholder ID 0.
            if (SportsTypes.NotNullAndAny() && sportIDs.Length == 1 && sportIDs[0] == 0)
            {
                RxInteraction.Command.ShowAlertDialog("Du skal vælge mindst 1 sportsgren.", TXT.Get("info"), TXT.Get("ok"));
                return DBReturnStatus.FromPreconditionFailed();
            }

            IsBusy = true;
            await Task.Delay(350);

            SendResult = await PlayerAPI.ResignPlayerClub(club.KOId, sportIDs, club.MemberId, AuthorizationUtils.LocalPerson.ID, comments);
            if (SendResult != null && SendResult.IsSuccess)
            {
                var clubs = await PlayerAPI.GetPlayerClubs((decimal)Lib.AppResources.GetCurrentPersonID());
                if (clubs.Parsed && !clubs.NullResponse)
                {
                    var freshClubs = clubs.Data;
                    // A club appears once per sports type, so the match uses both the club Id and
                    // the sports type ID. SingleOrDefault returns null when nothing matches and
                    // throws when more than one entry matches.
                    var freshClub = freshClubs.SingleOrDefault(x => x.Id == club.Id && x.SportsType.ID == club.SportsType.ID);

                    if (Global.IsDevDebug)
                    {
                        freshClub.ResignRequestId = 234;
                        freshClub.ResignDateTime = DateTime.Now;
                    }

                    DidSend?.Invoke(this, new Tuple<bool, ClubMemberModel>(true, freshClub));
                    // Broadcasts the whole refreshed list under this contract name, so other
                    // listeners can update their own club data.
                    MessageBus.Current.SendMessage(freshClubs, "ResignPlayerClub_Completed");
                }
            }
            else
            {
                // On failure IsBusy is cleared so the screen becomes usable again.
                IsBusy = false;
                DidSend?.Invoke(this, new Tuple<bool, ClubMemberModel>(false, null));
            }

            return SendResult;
        }

        async Task<List<SportsType>> GetPlayerClubSportsTypeImpl()
        {
            IsBusyGettingSportsTypes = true;

            var response = await PlayerAPI.GetPlayerClubSportsType(club.MemberId);
            
            IsBusyGettingSportsTypes = false;

            if (response.Parsed && !response.NullResponse)
            {
                // Pads the load to at least 800 ms. A last response time of 300 ms adds a 500 ms
                // wait; a response of 800 ms or more adds none.
                var minTime = 800;
                if (ServiceProxy.LastResponseTimeMS < minTime)
                    await Task.Delay(minTime - ServiceProxy.LastResponseTimeMS);

                // An empty or null result becomes an empty list, so SportsTypes is non-null after
                // any parsed response.
                SportsTypes = response.Data.NotNullAndAny() ? response.Data : new List<SportsType>();
                var ownSportsType = SportsTypes.FirstOrDefault(x => x.ID == club.SportsType.ID);

                if (ownSportsType != null)
                {
                    ownSportsType.IsSelected = true;
                    SelectedSportTypes.AddUnique(ownSportsType);
                }
            }

            // If the response did not parse, the previous SportsTypes value is returned unchanged,
            // which may still be null.
            return SportsTypes;
        }
    }
}
