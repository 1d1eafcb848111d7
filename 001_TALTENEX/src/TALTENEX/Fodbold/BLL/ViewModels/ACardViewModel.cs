/*
 * Loads the logged-in person's cards from a remote service and keeps the list available offline by
 * saving the parsed XML response to a file in the documents folder. When the request or parse
 * fails, it reads that file back instead. Sharing commands post to the service, publish the result
 * over the message bus and then reload the list so the views see the new sharing state. The
 * selected card is persisted by id through CoreSettings, and the index helpers work against the
 * filtered ValidACards list. The constructor must read the user and person ids before any command
 * runs, because every request uses them.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class ACardViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Filled once in the constructor by ReadUserAndPerson. It is sent as the user in tracking
        /// and profile-image posts.
        /// </summary>
        private int userId = 0;
        /// <summary>
        /// Compared with card.Person.ID to decide ownership, and sent as the person when requesting
        /// the card list.
        /// </summary>
        private long personId = 0;
        /// <summary>
        /// When false, the card-list and sharing commands return false before sending any request.
        /// </summary>
        private bool userLoggedIn = false;
        private List<ACardDTO> aCards = null;
        private DBReturnDTO updateSharingResult = null;
        /// <summary>
        /// Backing field of SelectedACard, read directly by TrackPositionImpl. It is separate from
        /// the selected id persisted through CoreSettings, which GetSelectedACard uses.
        /// </summary>
        private ACardDTO selectedACard = null;
        #endregion Fields

        #region Commands
        public ReactiveCommand<List<string>, bool> TrackPosition { get; private set; }
        public ReactiveCommand<Unit, bool> GetACards { get; private set; }
        public ReactiveCommand<Tuple<int,string>, bool> UpdateACardShareCardPerson { get; private set; }
        public ReactiveCommand<int, bool> DeleteACardShareCardPerson { get; private set; }
        public ReactiveCommand<string, DBReturnDTO> UpdateUserProfileImage { get; private set; }
        #endregion Commands

        #region Public properties

        public List<ACardDTO> ACards
        {
            get
            {
                return aCards;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref aCards, value);
            }
        } 

        public ACardDTO SelectedACard
        {
            get
            {
                return selectedACard;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref selectedACard, value);
            }
        }

        public DBReturnDTO UpdateSharingResult
        {
            get
            {
                return this.updateSharingResult;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref this.updateSharingResult, value);
            }
        }
        #endregion Public properties

        #region Private properties
        /// <summary>
        /// Both the save after a successful parse and Load use this same cache file name, so
        /// changing it here orphans any previously cached list.
        /// </summary>
        private string LocalStoreFilename
        {
            get
            {
                return "CachedACards.txt";
            }
        }

        /// <summary>
        /// Starts as an empty instance so the consent dialog has an object to read even before
        /// GetSharedInformation finishes. It is replaced when that call completes.
        /// </summary>
        TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SharedInformation sharedInformation = new TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SharedInformation();
        #endregion Private properties

        #region Construction
        public ACardViewModel()
        {
            this.TrackPosition = ReactiveCommand.CreateFromTask<List<string>, bool>(a => this.TrackPositionImpl(a));
            this.GetACards = ReactiveCommand.CreateFromTask((t) => this.GetACardsImpl());
            this.UpdateACardShareCardPerson = ReactiveCommand.CreateFromTask<Tuple<int,string>, bool>(this.UpdateACardShareCardPersonImpl);
            this.DeleteACardShareCardPerson = ReactiveCommand.CreateFromTask<int, bool>(id => this.DeleteACardShareCardPersonImpl(id));
            this.UpdateUserProfileImage = ReactiveCommand.CreateFromTask<string, DBReturnDTO>(img => this.UpdateUserProfileImageImpl(img));
            // The out parameters write directly into the fields used by every command.
            UserAccount.ReadUserAndPerson(out this.userId, out this.personId, out this.userLoggedIn);

            // An async void call, so the constructor returns before the shared information
            // arrives.
            this.GetSharedInformation();
        } 
        #endregion Construction

        #region Implementations

        /// <summary>
        /// data is positional: [0] latitude, [1] longitude, [2] device, so a list shorter than
        /// three throws and ends in the catch. A null result shows an alert, a non-null result is
        /// only logged, and the method returns false either way.
        /// </summary>
        private async Task<bool> TrackPositionImpl(List<string> data)
        {
            try
            {
                var svc = new ServiceProxy<string>("Tracking");
                var payload = new PostPayload();
                payload.AddItem("Latitude", data[0]);
                payload.AddItem("Longitude", data[1]);
                payload.AddItem("CardType", 1);
                payload.AddItem("Device", data[2]);
                payload.AddItem("User", this.userId);
                payload.AddItem("ACard", this.selectedACard.Id);
                var s = await svc.Post(payload);
                if (s != null)
                {
                    System.Console.WriteLine(string.Format("Position saved: {0},{1}", data[0], data[1]));

                }
                else
                {
                    RxInteraction.Command.ShowAlertDialog(TXT.Get("insert_error_message"), TXT.Get("error"), TXT.Get("ok"));
                }
                return false;
            }
            catch (Exception ex)
            {
                RxInteraction.Command.ShowAlertDialog(TXT.Get("insert_error_message"), TXT.Get("error"), TXT.Get("ok"));
                return false;
            }
        }
        /// <summary>
        /// Retrieve card from VIP/Person ID
        /// </summary>
        /// <returns></returns>
        private async Task<bool> GetACardsImpl()
        {
            try
            {
                if (this.userLoggedIn == false)
                    return false;
                // Set only after the login check, so a logged-out call never toggles the busy
                // state.
                IsBusy = true;
                var svc = new ServiceProxy<string>("GetACardList");
                svc.AddQueryStringParameter("platformId", (int)Global.AppPlatform);
                svc.AddQueryStringParameter("appVersion", Lib.AppResources.GetAppVersion()?.ToString());
                var payload = new PostPayload();
                payload.AddItem("Person", personId);
                string ret = null;
                XDocument xDoc = null;
                try
                {
                    ret = await svc.Post(payload);
                    // A failed post or a response that is not valid XML falls back to the cached
                    // file, or to an empty list when there is no cache.
                    xDoc = XDocument.Parse(ret);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    var list = Load();
                    if (list != null)
                    {
                        ACards = list;
                    }
                    else
                    {
                        ACards = new List<ACardDTO>();
                    }
                    IsBusy = false;
                    return false;
                }

                IsBusy = false;
                // ParseList overwrites xDoc through its out parameter, and that document is what
                // gets cached on success.
                var result = ACardDTO.ParseList(ret, out xDoc);

                if (Global.IsDevDebug)
                {
                    // In dev-debug builds every person image URL is cleared before the download
                    // step looks at the cards.
                    result.List.ForEach(x => { x.Person.ImageUrl = null; });
                }

                if (result.Parsed)
                {
                    if (xDoc != null)
                    {
                        // The fresh response replaces the cache only when parsing succeeded, so a
                        // bad reply never overwrites a good cached list.
                        xDoc.SaveToMyDocuments(this.LocalStoreFilename);
                    }
                    // download the images needed for the cards
                    var imageService = new ServiceProxy<bool>();
                    // The guard ensures the list has at least one card, so the do-while can read
                    // index 0 safely before comparing count.
                    if (result.List.NotNullAndAny())
                    {
                        var count = 0;
                        string previousFile = "";
                        do
                        {
                            var card = result.List[count];
                            var file = card.GetPhotoLocalFilePath();
                            // Only consecutive duplicates are skipped. For example, photo paths A,
                            // A, B, A download A, B and then A again.
                            if (file != previousFile)
                            {
                                previousFile = file;
                                if (file.IsNullEmptyOrWhiteSpace() == false)
                                {
                                    // Each download gets its own proxy constructed with 20, and
                                    // the downloads are awaited one after another.
                                    var personImageService = new ServiceProxy<bool>(20);
                                    var b = await personImageService.GetFile(card.Person.ImageUrl, file);
                                    Console.WriteLine("File downloaded: " + b);
                                }
                            }
                            count++;
                        } while (count != result.List.Count);
                    }
                    // The list is published only after all image downloads finish, so views bound
                    // to ACards can find the local photo files.
                    this.ACards = result.List;
                }
                else
                {
                    // A response that parses as XML but not as a card list keeps whatever the
                    // cache holds. With no cache, ACards is left unchanged.
                    var list = Load();
                    if (list != null)
                    {
                        ACards = list;
                    }
                }
            }
            catch
            {
                // Failures outside the inner try, such as a throwing download, also fall back to
                // the cache and clear IsBusy.
                var list = Load();
                if (list != null)
                {
                    ACards = list;
                }
                IsBusy = false;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Item1 is the card id and Item2 the user name to share with. A blank name shows an info
        /// alert and sends nothing.
        /// </summary>
        private async Task<bool> UpdateACardShareCardPersonImpl(Tuple<int, string> data)
        {
            try
            {
                if (this.userLoggedIn == false)
                    return false;
                if (data.Item2.IsNullEmptyOrWhiteSpace())
                {
                    RxInteraction.Command.ShowAlertDialog(TXT.Get("username_missing"), TXT.Get("info"), TXT.Get("ok"));
                    return false;
                }
                IsBusy = true;
                var svc = new ServiceProxy<string>("UpdateACardShareCardPerson");
                svc.AddQueryStringParameter("platformId", (int)Global.AppPlatform);
                svc.AddQueryStringParameter("appVersion", Lib.AppResources.GetAppVersion()?.ToString());
                var payload = new PostPayload();
                payload.AddItem("Id", data.Item1);
                payload.AddItem("UserName", data.Item2.Trim());

                var ret = await svc.Post(payload);
                // Publishing the result through the property notifies bindings before the dialogs
                // and the reload run.
                this.UpdateSharingResult = new DBReturnDTO(ret);
                if (this.UpdateSharingResult.Parsed)
                {
                    if (this.UpdateSharingResult.IsSuccess)
                    {
                        // The reload replaces ACards, so the card is looked up again in the new
                        // list before sending the update message.
                        await this.GetACardsImpl();
                        var aCard = this.ACards.SingleOrDefault(x => (x != null) && (x.Id == data.Item1));
                        if (aCard != null)
                            aCard.SendMessage("ACardShareUpdated");
                    }
                    else
                    {
                        RxInteraction.Command.ShowAlertDialog(this.UpdateSharingResult.Message, TXT.Get("info"), TXT.Get("ok"));
                    }
                }
                else
                {
                    RxInteraction.Command.ShowAlertDialog(TXT.Get("error_message"), TXT.Get("error"), TXT.Get("ok"));
                }
                // Sent whatever the outcome, as long as the post did not throw, so listeners also
                // learn about failures.
                this.UpdateSharingResult.SendMessage("ACard_UpdateSharingResult");
                IsBusy = false;
                return true;
            }
            catch
            {
                IsBusy = false;
                return false;
            }
        }
        /// <summary>
        /// Mirrors UpdateACardShareCardPersonImpl but posts only the card id. The logged-out early
        /// return leaves IsBusy set to true.
        /// </summary>
        private async Task<bool> DeleteACardShareCardPersonImpl(int aCardId)
        {
            IsBusy = true;
            try
            {
                if (this.userLoggedIn == false)
                    return false;
                IsBusy = true;
                var svc = new ServiceProxy<string>("DeleteACardShareCardPerson");
                svc.AddQueryStringParameter("platformId", (int)Global.AppPlatform);
                svc.AddQueryStringParameter("appVersion", Lib.AppResources.GetAppVersion()?.ToString());
                var payload = new PostPayload();
                payload.AddItem("Id", aCardId);

                var ret = await svc.Post(payload);
                this.UpdateSharingResult = new DBReturnDTO(ret);
                if (this.UpdateSharingResult.Parsed)
                {
                    if (this.UpdateSharingResult.IsSuccess)
                    {
                        await this.GetACardsImpl();
                        var aCard = this.ACards.SingleOrDefault(x => (x != null) && (x.Id == aCardId));
                        if (aCard != null)
                            aCard.SendMessage("ACardShareUpdated");
                    }
                    else
                    {
                        // A Value of -2 uses a fixed title in place of the localized error title.
                        // The server message is shown either way.
                        var title = this.UpdateSharingResult.Value == -2 ? "Udlånt" : TXT.Get("error");
                        RxInteraction.Command.ShowAlertDialog(this.UpdateSharingResult.Message, title, TXT.Get("ok"));
                    }
                }
                else
                {
                    RxInteraction.Command.ShowAlertDialog(TXT.Get("error_message"), TXT.Get("error"), TXT.Get("ok"));
                }
                this.UpdateSharingResult.SendMessage("ACard_UpdateSharingResult");
                IsBusy = false;
                return true;
            }
            catch
            {
                IsBusy = false;
                return false;
            }
        }
        /// <summary>
        /// The public command always enters with consentGiven false. It waits 500 ms, asks for
        /// consent using the shared consent text and, on confirmation, starts a nested call with
        /// consent set. The outer call returns null, and the upload happens in the nested call.
        /// </summary>
        private async Task<DBReturnDTO> UpdateUserProfileImageImpl(string imageData, bool consentGiven = false)
        {
            try
            {
                if (consentGiven == false)
                {
                    await Task.Delay(500);
                    if ((await RxInteraction.Command.AwaitConfirmationDialog(this.sharedInformation.ProfilePictureConsentText, TXT.Get("confirm"), RxInteraction.Command.SaveOption(), RxInteraction.Command.CancelOption())).IsProgressive())
                    {
                        this.UpdateUserProfileImageImpl(imageData, true);
                    }
                    return null;
                }
                var svc = new ServiceProxy<string>("UpdateUserProfileImage");
                var payload = new PostPayload();
                payload.AddItem("User", this.userId);
                payload.AddItem("ProfileImage", imageData);
                payload.AddItem("ProfileImageExt", "jpg");
                IsBusy = true;
                var ret = await svc.Post(payload);
                Console.WriteLine(ret);
                DBReturnDTO dbr = null;
                if (ret != null)
                {
                    dbr = new DBReturnDTO(ret);
                    // On success the returned data, if any, becomes the stored profile image, and
                    // the cards are reloaded so their person data updates.
                    if (dbr.IsSuccess)
                    {
                        if (dbr.HasData)
                        {
                            UserAccount.SetProfileImage(dbr.Data);
                        }
                        await GetACardsImpl();
                    }
                    // Any parsed server message is shown as a toast, whether or not the call
                    // succeeded.
                    if (dbr.Parsed && dbr.Message.IsNullEmptyOrWhiteSpace() == false)
                    {
                        RxInteraction.Command.ShowToast(dbr.Message);
                    }
                }
                else
                {
                    RxInteraction.Command.ShowAlertDialog(TXT.Get("insert_error_message"), TXT.Get("error"), TXT.Get("ok"));
                }
                IsBusy = false;
                return dbr;

            }
            catch (Exception ex)
            {
                RxInteraction.Command.ShowAlertDialog(TXT.Get("insert_error_message"), TXT.Get("error"), TXT.Get("ok"));
                // On failure the alert is shown, and the caller also receives a failed result
                // carrying the exception.
                return new DBReturnDTO(false, -1, TXT.Get("insert_error_message"), ex);
            }
        }

        #endregion Implementations


        #region Data
        /// <summary>
        /// Returns null when there is no cache file or when reading or converting it throws.
        /// Callers use null to tell a missing cache from an empty one.
        /// </summary>
        private List<ACardDTO> Load()
        {
            try
            {
                XDocument xDoc = XDocumentExtensions.LoadXDocumentFromMyDocuments(this.LocalStoreFilename);
                if (xDoc == null)
                {
                    return null;
                }
                return ACardDTO.GetList(xDoc.Root);
            }
            catch
            {
                return null;
            }
        }
        #endregion Data

        #region Utility methods
        /// <summary>
        /// An id of 0 means nothing has been stored yet: the first card of the full list, not
        /// ValidACards, is chosen and its id persisted. For a stored id that no longer exists, the
        /// method returns null.
        /// </summary>
        public ACardDTO GetSelectedACard()
        {
            if (this.aCards.NullOrEmpty())
                return null;
            ACardDTO aCard = null;
            var cardID = CoreSettings.GetSelectedACardID();
            if (cardID == 0)
            {
                aCard = this.aCards.First();
                this.SetSelectedACard(aCard.Id);
            }
            else
            {
                aCard = this.aCards.SingleOrDefault(x => x.Id == cardID);
                return aCard;
            }
            return aCard;
        }
        public int GetSelectedACardIndex()
        {
            // ValidACards builds a new filtered list on every read, so it is captured once here.
            var vc = this.ValidACards;
            if (vc.NullOrEmpty())
                return 0;
            // IndexOf returns -1 when the selected card is filtered out of ValidACards, for
            // example an expired card.
            return  vc.IndexOf(this.GetSelectedACard());

        }
        public void SetSelectedACard(int id)
        {
            CoreSettings.SetSelectedACardID(id);
        }
        public bool SetSelectedACardFromIndex(int index)
        {
            try
            {
                // The index refers to ValidACards, matching GetSelectedACardIndex; an out-of-range
                // index returns false.
                CoreSettings.SetSelectedACardID(this.ValidACards[index].Id);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Keeps cards that are not expired and are either unshared or not owned by this person.
        /// For example, an owner's card that is currently lent out is dropped, while the same card
        /// appears in the borrower's list.
        /// </summary>
        public List<ACardDTO> ValidACards => this.ACards?.Where(x => (x.IsExpired == false) && (x.IsShared() == false  || this.IsCardOwner(x) == false)).ToList();
        /// <summary>
        /// The owner of a shared card is blocked. Expiry is checked last, so for an expired card
        /// that is also lent out, the expiry reason is the one returned.
        /// </summary>
        public void GetSelectedCardState(out bool canOpen, out string blockedReason)
        {
            canOpen = true;
            blockedReason = null;
            var card = this.GetSelectedACard();
            if (card.ShareCardPerson != null)
            {
                if (this.IsCardOwner(card))
                {
                    canOpen = false;
                    blockedReason = "Kortet er i øjeblikket udlånt og kan derfor ikke anvendes";
                }
            }
            if (card.IsExpired)
            {
                canOpen = false;
                blockedReason = "Kortet er udløbet";
            }
        }
        public bool IsCardOwner(ACardDTO card)
        {
            return this.personId == card.Person.ID;
        }
        #endregion Utility methods
        /// <summary>
        /// An exception thrown here cannot reach the constructor's caller, because the method is
        /// async void.
        /// </summary>
        private async void GetSharedInformation()
        {
            this.sharedInformation = await DAL.AppService.DTO.SharedInformation.Get();
        }
    }
}
