/*
 * Builds the screen state for a user's football passport by loading the passport, player
 * certificates, distinct club relations and profile image from the person and player APIs. Loading
 * starts in the constructor, which runs one command that awaits the four fetches in order. Each
 * fetch stores its result in a reactive property, and ReactiveUI notifies bound views of the
 * change. A separate method builds the page header tiles once: a passport header, a five-item tab
 * bar and a content header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Utilities;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class PassportViewModel :
        ViewModelBase
    {
        /// <summary>
        /// Set from the passport fetch; it keeps its previous value (null before the first success)
        /// when a response fails to parse.
        /// </summary>
        public Passport Passport
        {
            get { return _passport; }
            set { this.RaiseAndSetIfChanged(ref _passport, value); }
        }

        public List<ClubModel> PersonClubRelations
        {
            get { return _personClubRelations; }
            set { this.RaiseAndSetIfChanged(ref _personClubRelations, value); }
        }

        public List<ClubModel> PlayerCertificates
        {
            get { return _playerCertificates; }
            set { this.RaiseAndSetIfChanged(ref _playerCertificates, value); }
        }

        /// <summary>
        /// Stays null except for a brief true after a full load, so observers can treat it as a
        /// one-shot signal.
        /// </summary>
        public bool? DataLoaded
        {
            get { return _dataLoaded; }
            set { this.RaiseAndSetIfChanged(ref _dataLoaded, value); }
        }

        public string Image
        {
            get { return _image; }
            set { this.RaiseAndSetIfChanged(ref _image, value); }
        }

        /// <summary>
        /// When true, the club relations fetch is skipped and returns null.
        /// </summary>
        public bool IsOnboarding { get; set; }

        public string InactivePassportHeadline => "DIT FODBOLDPAS ER INAKTIVT";

        public string InactivePassportDescription => "Tjek at du har nyeste version af app'en og log af og på igen for at aktivere";

        public bool? IsProfileImageDirty
        {
            get => _isProfileImageDirty;
            set => this.RaiseAndSetIfChanged(ref _isProfileImageDirty, value);
        }

        /// <summary>
        /// Each read of these command properties builds a new ReactiveCommand, so each Execute runs
        /// on a new instance.
        /// </summary>
        public ReactiveCommand<Unit, bool> GetData => ReactiveCommand.CreateFromTask(_ => GetDataImpl());

        public ReactiveCommand<Unit, Passport> GetPassport => ReactiveCommand.CreateFromTask(_ => GetPassportImpl());

        public ReactiveCommand<Unit, List<ClubModel>> GetPlayerCertificates => ReactiveCommand.CreateFromTask(_ => GetPlayerCertificateListImpl());

        public ReactiveCommand<Unit, List<ClubModel>> GetPersonClubRelationsDistinctClubs => ReactiveCommand.CreateFromTask(_ => GetPersonClubRelationsDistinctClubsImpl());

        public ReactiveCommand<Unit, string> GetProfileImage => ReactiveCommand.CreateFromTask(_ => GetProfileImageImpl());

        private bool? _isProfileImageDirty;
        /// <summary>
        /// The user and person IDs are read once in the constructor and used by every later fetch.
        /// </summary>
        private int _userId;
        private decimal _personId;
        private Passport _passport;
        private List<ClubModel> _personClubRelations;
        private List<ClubModel> _playerCertificates;
        private string _image;
        private bool? _dataLoaded;

        public PassportViewModel()
        {
            AnalyticsTrackingSegment = TrackingAppSegment.FP;
            _userId = AuthorizationUtils.LocalUser.UserID;
            _personId = AuthorizationUtils.LocalPerson.ID;

            // Subscribing is what runs the command, so data loading starts as soon as the view
            // model exists.
            GetData.Execute().Subscribe();
        }

        protected override void InitPageHeaderItems()
        {
            // The header is built only once; later calls keep the first list.
            if (PageHeaderItems != null)
            {
                return;
            }

            List<TileModel> tileModels = new List<TileModel>();

            // An exception partway through keeps the tiles already added, and that partial list is
            // still assigned below.
            try
            {
                var passportHeaderConfig = new PassportHeaderConfiguration
                {
                    Person = AuthorizationUtils.LocalPerson,
                    Title = TXT.Get("passport_title"),
                    Status = Passport.StatusDisplayText(),
                    SummaryTextAlignment = TextAlignment.Center
                };

                tileModels.Add(new TileModel()
                {
                    CellIdentifier = TileIdentifier.PassportPageHeader.ToString(),
                    Extras = passportHeaderConfig
                });

                var tabBarConfig = new TabBarConfiguration();
                var menuTabBarmodels = new List<SSMenuControlItemModel>
                {
                    new SSMenuControlItemModel().ConfigureTabBarItem(
                        "Passport_80",
                        "Pas",
                        item =>
                        {
                            // Every tab item forwards its click to the same configuration. The
                            // lambda captures tabBarConfig, whose ItemModels are set after these
                            // items are built.
                            tabBarConfig.ItemClicked(item);
                        }),

                    new SSMenuControlItemModel().ConfigureTabBarItem(
                        "Camera_80",
                        "Billeder",
                        item =>
                        {
                            tabBarConfig.ItemClicked(item);
                        }),

                    new SSMenuControlItemModel().ConfigureTabBarItem(
                        "Club_80",
                        "Medlem",
                        item =>
                        {
                            tabBarConfig.ItemClicked(item);
                        }),

                    new SSMenuControlItemModel().ConfigureTabBarItem(
                        "Certificate_80",
                        "Spiller",
                        item =>
                        {
                            tabBarConfig.ItemClicked(item);
                        }),

                    new SSMenuControlItemModel().ConfigureTabBarItem(
                        "Insurance_80",
                        "Privatliv",
                        item =>
                        {
                            tabBarConfig.ItemClicked(item);
                        })
                };

                // The item list is passed through SetIndexes and stored on the configuration as an
                // array.
                tabBarConfig.ItemModels = menuTabBarmodels.SetIndexes().ToArray();

                tileModels.Add(new TileModel()
                {
                    CellIdentifier = TileIdentifier.TabBar.ToString(),
                    Extras = tabBarConfig
                });

                tileModels.Add(new TileModel()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                });
            }
            catch (Exception e)
            {
                e.WriteToConsole();
            }

            PageHeaderItems = tileModels;
        }

        /// <summary>
        /// Fetches run one after another in a fixed order. Any exception skips the remaining
        /// fetches, clears IsBusy, records the error in UserContentError and returns false.
        /// </summary>
        public async Task<bool> GetDataImpl()
        {
            try
            {
                IsBusy = true;

                await GetPassportImpl();
                await GetPlayerCertificateListImpl();
                await GetPersonClubRelationsDistinctClubsImpl();
                await GetProfileImageImpl();

                IsBusy = false;
                // RaiseAndSetIfChanged raises only when the value changes. Setting true and then
                // null sends a change for true and resets the value, so the next successful load
                // raises true again.
                DataLoaded = true;
                DataLoaded = null;

                return true;
            }
            catch (Exception e)
            {
                IsBusy = false;
                UserContentError = new AlreTor.BLL.ErrorHandling.ErrorInfo(e);
                return false;
            }
        }

        private async Task<Passport> GetPassportImpl()
        {
            // The passport is requested by user ID, while the other fetches use the person ID.
            var response = await PersonAPI.GetPassport(_userId);

            if (response.Parsed)
            {
                Passport = response.Single;
            }

            return Passport;
        }

        private async Task<List<ClubModel>> GetPersonClubRelationsDistinctClubsImpl()
        {
            // During onboarding no request is made, and PersonClubRelations is left as it was.
            if (IsOnboarding)
            {
                return default;
            }

            var relationsResponse = await PersonAPI.GetPersonClubRelationsDistinctClubs(_personId);

            // A null or unparsed response keeps the earlier list. A parsed response with null or
            // empty data becomes an empty list, so views get a non-null collection.
            if (relationsResponse != null && relationsResponse.Parsed)
            {
                PersonClubRelations = relationsResponse.Data.NotNullAndAny() ? relationsResponse.Data : new List<ClubModel>();
            }

            return PersonClubRelations;
        }

        private async Task<List<ClubModel>> GetPlayerCertificateListImpl()
        {
            var relationsResponse = await PlayerAPI.GetPlayerCertificateList(_personId);

            // Data is assigned only when the response parsed and was not marked as a null
            // response. Otherwise the previous certificate list is kept.
            if (relationsResponse.Parsed && !relationsResponse.NullResponse)
            {
                PlayerCertificates = relationsResponse.Data;
            }

            return PlayerCertificates;
        }

        private async Task<string> GetProfileImageImpl()
        {
            var imageResponse = await PersonAPI.GetProfileImg(_personId);

            // When the response is unparsed or its data is null, Image keeps its previous value
            // and no message is sent.
            if (imageResponse.Parsed && imageResponse.Data != null)
            {
                Image = imageResponse.Data;
                // Publishes true under the "SetProfileImageDirty" contract on the shared
                // MessageBus, so any subscriber listening for that contract learns that a new
                // image arrived.
                MessageBus.Current.SendMessage(true, "SetProfileImageDirty");
            }

            return Image;
        }
    }
}
