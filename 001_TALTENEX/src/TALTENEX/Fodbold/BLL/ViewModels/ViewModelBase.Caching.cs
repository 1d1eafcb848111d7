using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlreTor;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels;

/// <summary>
/// Represent an base class for ViewModels. Contains some caching implementation so we don't request same information (like genders, clubs, stadiums etc)
/// </summary>
public partial class ViewModelBase : AlreTor.BLL.ViewModels.ReactiveViewModelBase
{
    #region Cached methods

    /// <summary>
    /// Cached method that shows a Picker-Sheet from which you can select a stadium by club. When picked, performs the action specified in the onPicked action.
    /// </summary>
    protected virtual async void PickStadiumByClub(StadiumBaseModel initialValue, int clubId, Action<StadiumBaseModel> onPicked)
    {
        // We always update the static cache if clubId doesn't match in cache. Regardless of object in cache is null
        if (ServiceAPI.MemoryCache.StadiumsByClub.Item2 != clubId)
        {
            // A null result leaves the previous club's entry in place, so the clubId check below
            // is what keeps stale venues out of the sheet.
            List<StadiumBaseModel> model = await StadiumAPI.GetListByClub(clubId);
            if (model != null)
            {
                // Be careful - this returns value from the static reference
                ServiceAPI.MemoryCache.StadiumsByClub = (model, clubId);
            }
        }

        // Only shows the sheet when the cache now belongs to this club; if the fetch returned null
        // the cache still holds another club's venues and nothing is shown.
        if (ServiceAPI.MemoryCache.StadiumsByClub.Item2 == clubId && ServiceAPI.MemoryCache.StadiumsByClub.Item1.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            // Copied to an array so Array.FindIndex can locate the initial value's position; -1
            // when initialValue is null or not in the list.
            StadiumBaseModel[] array = ServiceAPI.MemoryCache.StadiumsByClub.Item1.ToArray(); // Has to be array, to able to retrieve index of selected value
            if (array.NullOrEmpty())
            {
                ShowToast("Ingen spillesteder at vise");
                return;
            }
            array.ForEach(x =>
            {
                // Each item carries its own model as Payload, and the handler reads it back from
                // the item instead of capturing x.
                items.Add(new PickerSheetListItemModel() { Title = x.Name, Payload = x, ItemSelected = (a) =>
                    {
                        PickerSheetListItemModel b = (PickerSheetListItemModel)a;
                        onPicked?.Invoke((StadiumBaseModel)b.Payload);
                    } });
            });
            RequestPickerSheet(TXT.PickVenue, items.ToArray(), Array.FindIndex(array, c => c.Id == initialValue?.Id));
        }
    }

    protected virtual async void PickFieldByStadiumClub(KOField initialValue, int stadiumId, int clubId, Action<KOField> onPicked)
    {
        await GetCachedFieldsByStadiumClub(stadiumId, clubId);
        // Reads the cache directly and checks both keys, because GetCachedFieldsByStadiumClub
        // returns whatever pair is cached, even when its fetch returned null.
        if (ServiceAPI.MemoryCache.KOFieldsByStadiumClub.Item2 == stadiumId && ServiceAPI.MemoryCache.KOFieldsByStadiumClub.Item3 == clubId && ServiceAPI.MemoryCache.KOFieldsByStadiumClub.Item1.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            KOField[] array = ServiceAPI.MemoryCache.KOFieldsByStadiumClub.Item1.ToArray(); // Has to be array, to able to retrieve index of selected value
            if (array.NullOrEmpty())
            {
                ShowToast("Ingen baner at vise");
                return;
            }
            array.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel() { Title = x.Name, Payload = x, ItemSelected = (a) =>
                    {
                        PickerSheetListItemModel b = (PickerSheetListItemModel)a;
                        onPicked?.Invoke((KOField)b.Payload);
                    } });
            });
            RequestPickerSheet(TXT.PickGender, items.ToArray(), Array.FindIndex(array, c => c.Id == initialValue?.Id));
        }
    }

    protected static async Task<KOField[]> GetCachedFieldsByStadiumClub(int stadiumId, int clubId)
    {
        // We always update the static cache if stadiumId or clubId doesn't match in cache. Regardless of object in cache is null
        if (ServiceAPI.MemoryCache.KOFieldsByStadiumClub.Item2 != stadiumId || ServiceAPI.MemoryCache.KOFieldsByStadiumClub.Item3 != clubId)
        {
            // Keyed on the stadium and club pair; changing either one forces a refetch, and a null
            // result keeps the old pair cached.
            List<KOField> model = await StadiumAPI.GetListKOFieldsByStadiumClub(stadiumId, clubId);
            if (model != null)
            {
                // Be careful - this returns value from the static reference
                ServiceAPI.MemoryCache.KOFieldsByStadiumClub = (model, stadiumId, clubId);
            }
        }
        // May return pitches for a different stadium or club pair when the fetch above returned
        // null.
        return ServiceAPI.MemoryCache.KOFieldsByStadiumClub.Item1.ToArray();
    }

    protected virtual async void PickActiveClub(ClubModel initialValue, Action<ClubModel> onPicked)
    {
        ClubModel[] clubs = await GetCachedActiveClubs();
        // Nothing is shown when the clubs could not be fetched or the list is empty.
        if (clubs.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            ClubModel[] array = clubs; // Has to be array, to able to retrieve index of selected value
            ClubModel outputClub = null;
            if (array.NullOrEmpty())
            {
                ShowToast("Ingen klubber at vise");
                return;
            }
            array.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel() { Title = x.Name, Payload = x, ItemSelected = (a) =>
                    {
                        PickerSheetListItemModel b = (PickerSheetListItemModel)a;
                        outputClub = (ClubModel)b.Payload;
                        onPicked?.Invoke(outputClub);
                    } });
            });
            // selectedIndex is -1 when initialValue is null or not among the active clubs.
            RequestPickerSheet(TXT.PickClub, items.ToArray(), initiallySelectedIndex: Array.FindIndex(array, x => x.Id == initialValue?.Id));
        }
    }

    protected static async Task<ClubModel[]> GetCachedActiveClubs()
    {
        // Active clubs expire after one day; an empty cached array also forces a refetch.
        if (ServiceAPI.MemoryCache.AllActiveClubs.Item1.NullOrEmpty() || ServiceAPI.MemoryCache.AllActiveClubs.Item2.AddDays(1) < DateTime.Now)
        {
            List<ClubModel> clubs = await ServiceAPI.Club.GetListActive();
            if (clubs != null)
            {
                ServiceAPI.MemoryCache.AllActiveClubs = (clubs.ToArray(), DateTime.Now);
            }
        }
        // Returns the cached array itself, not a copy, so callers must not modify it.
        return ServiceAPI.MemoryCache.AllActiveClubs.Item1;
    }

    protected virtual async void PickCountry(Country initialValue, Action<Country> onPicked)
    {
        Country[] nations = await GetCachedCountries();
        if (nations.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            Country[] array = nations; // Has to be array, to able to retrieve index of selected value
            Country outputCountry = null;
            if (array.NullOrEmpty())
            {
                ShowToast("Ingen lande at vise");
                return;
            }
            array.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel() { Title = x.Name, Payload = x, ItemSelected = (a) =>
                    {
                        PickerSheetListItemModel b = (PickerSheetListItemModel)a;
                        outputCountry = (Country)b.Payload;
                        onPicked?.Invoke(outputCountry);
                    } });
            });
            // Countries are matched on ID, while the other pickers match on Id.
            RequestPickerSheet(TXT.PickCountry, items.ToArray(), initiallySelectedIndex: Array.FindIndex(array, x => x.ID == initialValue?.ID));
        }
    }

    protected static async Task<Country[]> GetCachedCountries()
    {
        // Countries have no age check; once non-empty they stay cached until the memory cache is
        // replaced.
        if (ServiceAPI.MemoryCache.AllCountries.Item1.NullOrEmpty())
        {
            List<Country> countries = await ServiceAPI.Country.GetCountries();
            if (countries != null)
            {
                ServiceAPI.MemoryCache.AllCountries = (countries.ToArray(), DateTime.Now);
            }
        }
        // Returns the cached array itself, not a copy, so callers must not modify it.
        return ServiceAPI.MemoryCache.AllCountries.Item1;
    }

    protected virtual async void PickRowGender(PersonGender initialValue, Action<PersonGender> onPicked, bool insertAllElementFirstInList = false)
    {
        PersonGender[] genders = await GetCachedRowGenders(insertAllElementFirstInList);
        if (genders.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            PersonGender[] array = genders; // Has to be array, to able to retrieve index of selected value
            PersonGender outputGender = null;
            // No empty-list toast is needed here, because the NotNullAndAny check above already
            // excludes an empty array.
            array.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel() { Title = x.Name, Payload = x, ItemSelected = (a) =>
                    {
                        PickerSheetListItemModel b = (PickerSheetListItemModel)a;
                        outputGender = (PersonGender)b.Payload;
                        onPicked?.Invoke(outputGender);
                    } });
            });
            // selectedIndex is -1 when initialValue is null or not among the genders.
            RequestPickerSheet(TXT.PickGender, items.ToArray(), initiallySelectedIndex: Array.FindIndex(array, x => x.Id == initialValue?.Id));
        }
    }

    #endregion

    #region Hook method

    /// <summary>
    /// Base page will block user interface to request user to complete required information. Dont use this method in a createion-ctor - only when user interface is active.
    /// </summary>
    protected void NotifyInputBlocked(string userMessage)
    {
        // The toast is skipped for null, empty or whitespace-only messages, but the error haptic
        // always fires.
        if (userMessage.HasVisibleCharacters())
        {
            ShowToast(userMessage);
        }
        RequestHapticFeedback(HapticFeedbackTypes.Error);
    }

    #endregion

    #region ReportInternalStorage

    /// <summary>
    /// Override that will only report from the top-page, never for the child-pages (as they access the external memory cache variables)
    /// </summary>
    public override void ReportInternalStorage()
    {
        // Child pages return early, so only the top page reports the shared memory cache variables
        // once.
        if (PageMode == PageMode.PagerChild)
        {
            return;
        }
        base.ReportInternalStorage();
    }

    #endregion

    #region ComposeExceptionMail

    /// <summary>
    /// Composes an email with all information about the exception.
    /// </summary>
    /// <param name="ex"></param> 
    public void ComposeExceptionMail(Exception ex)
    {
        string msg = "EXCEPTION INFO";
        msg += System.ControlChars.NewLine;
        msg += "----------------------";
        msg += System.ControlChars.NewLine;
        msg += "Screen: " + AnalyticsTrackingScreenName;
        msg += System.ControlChars.NewLine;
        msg += "Class: " + GetType().FullName;
        msg += System.ControlChars.NewLine;
        msg += "----------------------";
        msg += System.ControlChars.NewLine;
        msg += "Exception: " + ex.GetType().FullName;
        msg += System.ControlChars.NewLine;
        msg += "Message: " + ex.Message;
        msg += System.ControlChars.NewLine;
        msg += "StackTrace: " + ex.StackTrace;
        // Only the first inner exception is included; deeper nested exceptions are not written
        // out.
        if (ex.InnerException != null)
        {
            msg += System.ControlChars.NewLine;
            msg += "----------------------";
            msg += System.ControlChars.NewLine;
            msg += "InnerException: " + ex.InnerException.GetType().FullName;
            msg += System.ControlChars.NewLine;
            msg += "Message: " + ex.InnerException.Message;
            msg += System.ControlChars.NewLine;
            msg += "StackTrace: " + ex.InnerException.StackTrace;
        }

        // The body is built as plain text with newline separators, one field per line.
        RequestEmailSender(subject: "Fodbold App - Exception detaljer", messageBody: msg, recipient: "crashreports@mail.example");
    }

    /// <summary>
    /// DEBUG TEST ONLY: Gives option to choose whether the app uses the legacy or the new Web API.
    /// </summary>
    public async Task PickTestWebAPIVersion()
    {
        // Only Custom1 selects the legacy servers; every other result, including a dismissed
        // dialog, selects the new API.
        RxInteraction.Command.RecoveryOption result = await AwaitConfirmationDialog("vælg om app'en skal hente data fra gammelt eller nyt Web API", "Service", RxInteraction.Command.Custom1Option("Gammelt"), RxInteraction.Command.Custom2Option("Nyt"));
        if (result == RxInteraction.Command.RecoveryOption.Custom1)
        {
            GlobalApp.UseLegacyTestServers = true;
            ShowToast("Appen bruger nu det gamle API!");
            RequestHapticFeedback(HapticFeedbackTypes.Success);
            // Services are re-initialised after the flag is set, so they pick up the chosen
            // servers.
            ConnectivityUtils.InitServices(false);
        }
        else
        {
            GlobalApp.UseLegacyTestServers = false;
            ShowToast("Appen bruger nu det nye API!");
            RequestHapticFeedback(HapticFeedbackTypes.Success);
            ConnectivityUtils.InitServices(false);
        }
    }

    #endregion

    #region PageTutorialsDictionary

    /// <summary>
    /// Key is PageName (args is used, example Tournament+10). Value is TutorialId
    /// </summary>
    private static Dictionary<string, int> PageTutorialsDictionary = new Dictionary<string, int>()
    {
        { "RefereeMatchSelect", -2147483645}
    };

    #endregion

    /// <summary>
    /// Used as the fallback main menu item, pointing to UserTeamPage.
    /// </summary>
    public static Menu UserMenuMainFallbackItem = new Menu()
    {
        Id = 28,
        Name = "Favoritter",
        CategoryId = 1,
        CategoryName = "Kampe & turneringer",
        CategoryPriority = 1,
        IconName = "Favorite_80",
        PageName = "UserTeamPage",
        Priority = 2,
    };

    /// <summary>
    /// The negative Id keeps this placeholder apart from the menu items that use positive Ids.
    /// </summary>
    public static Menu UserMenuMainLoadingItem = new Menu()
    {
        Id = -100,
        IconName = "MO_DummyIcon_80",
        PageName = "UserMenuMainLoadingItem",
        Priority = 2,
    };

}
