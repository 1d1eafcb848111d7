/*
 * Backs a laws-of-the-game screen in two modes: a searchable list of football or futsal laws, or
 * the detail view of one chosen law. In list mode, InitForm puts a search bar row first in
 * FlatListItems and then fetches. Each text change stores the new search string and fetches again
 * through the reactive command for the current context. Each fetch remembers the search it was
 * sent with and shows its result only if that still matches, so a late reply to an older search is
 * dropped. Selecting a result row sets SelectedLawsOfTheGame, and page headers are built once per
 * instance.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Security.Cryptography.X509Certificates;
using ReactiveUI.Fody.Helpers;
using ReactiveUI;
using AlreTor.BLL;


namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class LawsOfTheGameViewModel : ViewModelBase
    {
        /// <summary>
        /// Item marks the detail mode for one law; football and futsal mark list modes, and only
        /// those two start fetches in GetData.
        /// </summary>
        public enum LawsContext
        { 
            football,
            futsal,
            Item
        }



        /// <summary>
        /// Text of the row shown under the search bar when a fetch returns no laws.
        /// </summary>
        const string    ZeroSearchHitsText = "Ingen love fundet";

        public const string LawsOfTheGameAudiobookDownloadLinkUrl = "https://football-association.example/turneringer-og-resultater/love-og-regler/fodboldloven/hoer-fodboldloven-som-lydbog/";
        



        public LawsContext SelectedLawsContext { get; set; }

        [Reactive] public LawsOfTheGameItemDTO SelectedLawsOfTheGame { get; set; }
        /// <summary>
        /// Nullable flag set to true when a law is picked, so a bound view can hide the keyboard.
        /// </summary>
        [Reactive] public bool? CloseKeyboard { get; set; }
        public ReactiveCommand<Unit, List<LawsOfTheGameItemDTO>> GetFoldboldLaw { get; private set; }
        public ReactiveCommand<Unit, List<LawsOfTheGameItemDTO>> GetFutsalLaw { get; private set; }

        /// <summary>
        /// Latest text from the search bar; it starts empty, so the first fetch sends an empty
        /// query.
        /// </summary>
        string searchString = "";

        /// <summary>
        /// Detail mode: lawsContext only feeds the analytics sub path, while SelectedLawsContext is
        /// forced to Item. No commands are created, and GetData has no Item case, so nothing is
        /// fetched.
        /// </summary>
        public LawsOfTheGameViewModel (LawsOfTheGameItemDTO selectedLaw, LawsContext lawsContext)
        {

            SelectedLawsOfTheGame       = selectedLaw;
            SelectedLawsContext         = LawsContext.Item;
            AnalyticsTrackingSegment    = TrackingAppSegment.FL;
            AnalyticsTrackingSubPath    = lawsContext.ToString ().CapitalizeFirstChar ();

            AddAnalyticsTrackingParameter ("LawId", selectedLaw.Id);
        }


        /// <summary>
        /// List mode: creates both fetch commands, but GetData runs only the one matching
        /// selectedLawsContext.
        /// </summary>
        public LawsOfTheGameViewModel(LawsContext selectedLawsContext)
        {


            SelectedLawsContext = selectedLawsContext;
            
            // Store this object in a global dictionary to support retrieval from native Android context:
            ViewModelProvider.Instance.Set(RuntimeID, this);

            
            GetFoldboldLaw = ReactiveCommand.CreateFromTask (_ => GetFootballLawImpl());
            GetFutsalLaw = ReactiveCommand.CreateFromTask(_ => GetFutsalLawImpl());

            AnalyticsTrackingSegment = TrackingAppSegment.FL;
            AnalyticsTrackingSubPath = selectedLawsContext.ToString ().CapitalizeFirstChar ();
        }


        async Task<List<LawsOfTheGameItemDTO>> GetFootballLawImpl()
        {
            IsBusy = true;
            // Captured before the await, because TextChanged may replace searchString while the
            // request is pending. For example, typing "a" then "ab" starts two fetches; if the "a"
            // reply arrives last, "a" no longer equals "ab" and that reply is ignored.
            string requestedSearch = searchString;
            List<LawsOfTheGameItemDTO> listResult = await ServiceAPI.LawsOfTheGame_Football.GetFoldboldLaw(requestedSearch);
            IsBusy = false;
            if (listResult != null && requestedSearch == searchString)
            {
                WrapAndPrepare(listResult);
            }
            // Results reach the view through FlatListItems, so the command's own value is always
            // null.
            return null;
        }

        async Task<List<LawsOfTheGameItemDTO>> GetFutsalLawImpl()
        {
            IsBusy = true;
            string requestedSearch = searchString;
            List<LawsOfTheGameItemDTO> listResult = await ServiceAPI.LawsOfTheGame_Futsal.GetFutsalLaw(requestedSearch);
            IsBusy = false;
            if (listResult != null && requestedSearch == searchString)
            {
                WrapAndPrepare(listResult);
            }
            return null;
        }

        public void InitForm()
        {

            #region Define controlTileConfigs used for each section

            List<ListItemModel> settingsModels = new List <ListItemModel>();

            if (this.SelectedLawsContext != LawsContext.Item)
            {

                // With a throttle of 0 and a minimum length of 0, every keystroke, including
                // clearing the field, calls TextChanged and starts a fetch.
                SearchBarTileConfiguration sbConfig = SearchBarTileConfiguration.Create_WhiteOnGray(null, (s) => TextChanged(s));
                sbConfig.MinSearchStringLength = 0;
                sbConfig.HintText = "Søg";
                sbConfig.StickyFocus = true;
                sbConfig.ThrottleDuration = 0;
                sbConfig.ScrollPageContentToTopOnFocus = true;
                sbConfig.ShowDeleteAll = true;
                sbConfig.Identifier = "searchbar";

                ListItemModel item3 = new ListItemModel() { CellIdentifier = "SearchBarListItem", Identifier = "searchbar", TileConfiguration = sbConfig, ShowVisualClickEffect = false };
                settingsModels.Add(item3);

            }

            // Must be set before GetData runs, because ShowSearchResult copies FlatListItems[0] as
            // the search bar row. In Item mode the list stays empty and GetData fetches nothing.
            FlatListItems = settingsModels;

            GetData();
            #endregion
        }
        
        void WrapAndPrepare(List<LawsOfTheGameItemDTO> list)
        {
            List<ListItemModel> flatItems = ListItemModelFactory.Wrap(list, TileIdentifier.ListItem);

            flatItems.ForEach(x => {

                // Wrap stores each DTO as the row's Payload, and OnAssociatedListItemSelected
                // reads it back the same way.
                LawsOfTheGameItemDTO list = (LawsOfTheGameItemDTO) x.Payload;

                var configEvent = new ListItemTileConfiguration (TileIdentifier.ListItem);
                configEvent.ShowVisualClickEffect = true;

                x.Title = list.HeadLine;
                x.ShowChevron = true;
                x.CellIdentifier = "ListItem";
                x.TileConfiguration = configEvent;
            });

            ShowSearchResult (flatItems);
        }

        void ShowSearchResult (List<ListItemModel> resultItems)
        {
            List<ListItemModel> searchResult = new List<ListItemModel> ();
            // Keeps the search bar as the first row across every new result set; this relies on
            // InitForm having already filled FlatListItems.
            searchResult.Add (FlatListItems[0]);

            if (resultItems.NotNullAndAny ())
                searchResult.AddRange (resultItems);
            else
                searchResult.Add (ListItemModelFactory.NoDataDescription.Item (ZeroSearchHitsText));

            FlatListItems = searchResult;
        }



        void TextChanged (String s)
        {
            this.searchString = s;

            GetData();
        }



        protected override void InitPageHeaderItems()
        {

            // Headers are built once; later calls keep the first set.
            if (PageHeaderItems != null) return;

            var headerItems = new List<TileModel>();

            if (this.SelectedLawsContext == LawsContext.Item)
            {


                headerItems.Add(new TileModel() { CellIdentifier = "BaseFloatingPageHeader", Extras = new PageHeaderConfiguration() { Title = this.SelectedLawsOfTheGame.HeadLine } });

                headerItems.Add(new TileModel() { CellIdentifier = "ContentViewHeader", CellBackgroundColor = StyleManager.AppColor.White.ColorInfo });

            }
            else
            {

                // Any list context other than football gets the futsal title.
                headerItems.Add(new TileModel() { CellIdentifier = "BaseFloatingPageHeader", Extras = new PageHeaderConfiguration() { Title = (this.SelectedLawsContext == LawsContext.football ) ? "Fodboldloven" : "Futsalloven" } });

                headerItems.Add(new TileModel() { CellIdentifier = "ContentViewHeader", CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo, Sponsor = new SponsorInfo(SponsorBannerType.LawsOfTheGame_Sections) });

            }
            PageHeaderItems = headerItems;

        }

        void GetData()
        {
            switch (this.SelectedLawsContext)
            {
                case LawsContext.football:
                    GetFoldboldLaw.Execute().Subscribe();
                    break;
                case LawsContext.futsal:
                    GetFutsalLaw.Execute().Subscribe();
                    break;

            }

        }





        public override void OnAssociatedListItemSelected (ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected (listItem);

            LawsOfTheGameItemDTO item = listItem.Payload as LawsOfTheGameItemDTO;
            // The search bar and no-hits rows carry no law payload, so they are skipped here.
            if (item != null)
            {
                CloseKeyboard = true;

                this.SelectedLawsOfTheGame = item;
            }

        }






    }
}
