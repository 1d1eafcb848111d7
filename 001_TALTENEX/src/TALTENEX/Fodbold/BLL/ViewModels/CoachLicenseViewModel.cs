/*
 * Loads the logged-in person's coach licenses and license refreshments from a remote service as
 * XML and exposes them for binding. The license list is cached in a local file and read back when
 * the call, the XML check or the parse fails. The refreshment list has no cache and shows an alert
 * on failure instead. The selected license is stored only as a number in CoreSettings, so the
 * selection helpers match it against the current list on every call. User and person ids are read
 * once in the constructor, and both commands return false without a request when no user is logged
 * in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class CoachLicenseViewModel : ViewModelBase {
    // -- private ----------------------------------------------------------
    private readonly int userId;
    private readonly long personId;
    private readonly bool userLoggedIn;
    private readonly string userFirstName;
    private List<CoachLicenseDTO> coachLicenses;
    private readonly DBReturnDTO updateSharingResult;
    private CoachLicenseDTO selectedCoachLicense;
    private List<CoachLicenseRefreshmentDTO> refreshments;

    // -- public -----------------------------------------------------------
    public ReactiveCommand<bool, bool> GetCoachLicenseList { get; private set; }
    public ReactiveCommand<Unit, bool> GetCoachLicenseRefreshmentList { get; private set; }
    /// <summary>
    /// This property and CoachLicenses share one backing field and fill each license's Person from
    /// the first local user account in the same way. The change notification carries this
    /// property's name, not CoachLicenses, even though both read the same list.
    /// </summary>
    public List<CoachLicenseDTO> UpdatedCoachLicenses {
        get => coachLicenses;
        set {
            if (value.NotNullAndAny()) {
                var user = UserAccount.GetFirst();
                value.ForEach(x => x.Person?.FillFromLocalUser(user, true));
            }
            this.RaiseAndSetIfChanged(ref coachLicenses, value);
        }
    }

    public List<CoachLicenseDTO> CoachLicenses {
        get => coachLicenses;
        set {
            if (value.NotNullAndAny()) {
                var user = UserAccount.GetFirst();
                value.ForEach(x => x.Person?.FillFromLocalUser(user, true));
            }
            this.RaiseAndSetIfChanged(ref coachLicenses, value);
        }
    }

    public CoachLicenseDTO SelectedCoachLicense {
        get => selectedCoachLicense;
        set {
            // Only a valid license updates the stored number; an invalid one is still kept in the
            // field, so the two can differ until the next valid selection.
            if (value != null && value.IsValid) { CoreSettings.SetSelectedCoachLicenseNumber(value.Number); }
            this.RaiseAndSetIfChanged(ref selectedCoachLicense, value);
        }
    }

    public List<CoachLicenseRefreshmentDTO> Refreshments {
        get => refreshments;
        set => this.RaiseAndSetIfChanged(ref refreshments, value);
    }

    public string[] TabBarTitles => [TXT.Get("licenses"), TXT.Get("maintenance2")];

    private string LocalStoreFilename => "CachedCoachLicenses.txt";
    public List<CoachLicenseDTO> ActiveLicenses {
        get {
            // Keeps only licenses owned by this person, with the null check first so
            // IsLicenseOwner can read Person.ID. Returns a new empty list when CoachLicenses is
            // null or nothing matches.
            var result = CoachLicenses?.Where(x => x.Person != null && IsLicenseOwner(x));
            return result.NotNullAndAny() ? result.ToList() : [];
        }
    }

    public string UserFirstName => userFirstName;
    public string TopInfoText => "Velkommen " + UserFirstName + "\n" + "\n" + "Dette er en oversigt over dine mulige licenser." + " Tryk på et kort for at åbne det i stor størrelse.";

    // -- init -------------------------------------------------------------
    public CoachLicenseViewModel() {
        GetCoachLicenseList = ReactiveCommand.CreateFromTask((bool p) => GetCoachLicenseListImpl(p));
        GetCoachLicenseRefreshmentList = ReactiveCommand.CreateFromTask((_) => GetCoachLicenseRefreshmentListImpl());
        string _;
        // Fills the readonly identity fields once; the fifth value is discarded. A later login is
        // not seen by an existing instance.
        UserAccount.ReadUserAndPerson(out userId, out personId, out userLoggedIn, out userFirstName, out _);
    }

    // -- Implementation ---------------------------------------------------
    private async Task<bool> GetCoachLicenseListImpl(bool update = false) {
        try {
            if (!userLoggedIn) { return false; }
            IsBusy = true;

            var api = new ServiceProxy<string>("GetCoachLicenseList");
            var content = new PostPayload();
            content.AddItem("Person", personId);

            string result = null;
            XDocument doc;
            try {
                result = await api.Post(content);
                // This only checks that the response is well-formed XML; the document is thrown
                // away and the string is parsed again by ParseList. On failure the cached file is
                // used, or an empty list if there is none.
                XDocument.Parse(result);
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
                var savedData = Load();
                if (savedData != null) { CoachLicenses = savedData; } else { CoachLicenses = []; }
                IsBusy = false;
                return false;
            }

            var parserResult = CoachLicenseDTO.ParseList(result, out doc);
            if (parserResult.Parsed) {
                // Saving the parsed document here lets Load serve the same list when a later call
                // fails.
                if (doc != null) { doc.SaveToMyDocuments(LocalStoreFilename); }
                var fileApi = new ServiceProxy<bool>();
                if (parserResult.List.NotNullAndAny()) {
                    var i = 0;
                    var previousFile = "";
                    // The list is known to be non-empty here, so the do-while body runs at least
                    // once. previousFile skips only consecutive repeats: photo paths A, A, B, A
                    // give three downloads (A, B, A).
                    do {
                        var li = parserResult.List[i];
                        var fn = li.GetPhotoLocalFilePath();
                        if (fn != previousFile) {
                            previousFile = fn;
                            if (!fn.IsNullEmptyOrWhiteSpace()) {
                                var r = await fileApi.GetFile(li.Person.ImageUrl, fn);
                                Console.WriteLine("File downloaded: " + r);
                            }
                        }
                        i++;
                    } while (i != parserResult.List.Count);
                }

                // The flag only decides which property setter, and so which change notification,
                // receives the new list.
                if (!update) {
                    CoachLicenses = parserResult.List;
                } else {
                    UpdatedCoachLicenses = parserResult.List;
                }
            } else {
                // If parsing fails and there is no cache, the current list stays as it was, and
                // the method still returns true.
                var savedData = Load();
                if (savedData != null) { CoachLicenses = savedData; }
            }
        } catch {
            var savedData = Load();
            if (savedData != null) { CoachLicenses = savedData; }
            IsBusy = false;
            return false;
        }

        IsBusy = false;
        return true;
    }

    private async Task<bool> GetCoachLicenseRefreshmentListImpl() {
        try {
            if (!userLoggedIn) { return false; }

            var api = new ServiceProxy<string>("GetCoachLicenseRefreshmentList");
            var content = new PostPayload();
            content.AddItem("Person", personId);

            string result = null;
            // IsBusy is set only after the login check, so an early return never leaves it true.
            IsBusy = true;
            try {
                result = await api.Post(content);
                XDocument.Parse(result);
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
                RxInteraction.Command.ShowAlertDialog(TXT.Get("data_transfer_error_message"), TXT.Get("error"));
                IsBusy = false;
                return false;
            }

            var parserResult = CoachLicenseRefreshmentDTO.ParseList(result);
            if (parserResult.Parsed) {
                Refreshments = parserResult.List;
                IsBusy = false;
                return true;
            }

            RxInteraction.Command.ShowAlertDialog(TXT.Get("response_parse_error"));
            IsBusy = false;
            return false;
        } catch {
            RxInteraction.Command.ShowAlertDialog(TXT.Get("data_transfer_error_message"), TXT.Get("error"));
            IsBusy = false;
            return false;
        }
    }

    /// <summary>
    /// Returns null both when no cached file exists and when reading or parsing it throws.
    /// </summary>
    private List<CoachLicenseDTO> Load() {
        try {
            var doc = XDocumentExtensions.LoadXDocumentFromMyDocuments(LocalStoreFilename);
            return doc == null ? null : CoachLicenseDTO.GetList(doc.Root);
        } catch {
            return null;
        }
    }

    public CoachLicenseDTO GetSelectedCoachLicense() {
        // Searches all licenses, not only ActiveLicenses. A stored number of 0 means no selection:
        // the first license is picked and its number saved. A number that no longer matches falls
        // back to the first license without saving it.
        if (coachLicenses.NullOrEmpty()) { return null; }
        CoachLicenseDTO result = null;
        var selectedNumber = CoreSettings.GetSelectedCoachLicenseNumber();
        if (selectedNumber == 0) {
            result = coachLicenses.First();
            SetSelectedCoachLicense(result.Number);
        } else {
            result = coachLicenses.FirstOrDefault(x => x.Number == selectedNumber) ?? coachLicenses.First();
            return result;
        }
        return result;
    }

    public int GetSelectedCoachLicenseIndex() {
        var licenses = ActiveLicenses;
        // Gives -1 when the selected license is not among ActiveLicenses, for example when its
        // person differs from this person.
        return licenses.NullOrEmpty() ? 0 : licenses.IndexOf(GetSelectedCoachLicense());
    }

    public void SetSelectedCoachLicense(int id) => CoreSettings.SetSelectedCoachLicenseNumber(id);

    public bool SetSelectedACardFromIndex(int index) {
        try {
            // The index refers to ActiveLicenses, matching GetSelectedCoachLicenseIndex.
            // Out-of-range indexes return false.
            CoreSettings.SetSelectedCoachLicenseNumber(ActiveLicenses[index].Number);
            return true;
        } catch {
            return false;
        }
    }

    /// <summary>
    /// A missing selection and an invalid license both give the same blocked reason.
    /// </summary>
    public void GetSelectedCardState(out bool canOpen, out string blockedReason) {
        canOpen = true;
        blockedReason = null;
        var selected = GetSelectedCoachLicense();
        if (selected == null || !selected.IsValid) {
            canOpen = false;
            blockedReason = "Licensen er ikke aktiv";
        }
    }

    public void GetCardState(CoachLicenseDTO license, out bool canOpen, out string blockedReason) {
        canOpen = true;
        blockedReason = null;
        // The license must not be null, since IsValid is read directly.
        if (!license.IsValid) {
            canOpen = false;
            blockedReason = "Licensen er ikke aktiv";
        }
    }

    /// <summary>
    /// license.Person must be non-null; ActiveLicenses checks this before calling.
    /// </summary>
    public bool IsLicenseOwner(CoachLicenseDTO license) => personId == license.Person.ID;
}
