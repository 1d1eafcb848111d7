/*
 * Shows a sectioned list of national-team matches for one gender, team type and year range, kept
 * in an NTeamMatchListViewModel that the constructor builds from those values and an optional
 * preloaded match list. ViewDidLoad creates the recycler view and then wires the reactive
 * bindings, and a tapped row only records its index path in the view model. OnListItemSelected
 * opens a MatchFragment for match tiles or asks ListRefresh to fetch forward, and ViewWillClose
 * calls CleanUp on the view model.
 */
using System.Collections.Generic;
using ReactiveUI;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.NTeam;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Match;

namespace TALTENEX.Fodbold.Droid.AppUI.NationalTeam
{
    public class NTeamMatchListFragment : FragmentBase, IViewFor<NTeamMatchListViewModel>
    {
        public new NTeamMatchListViewModel ViewModel
        {
            get => (NTeamMatchListViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        
        object? IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (NTeamMatchListViewModel?)value;
        }
        
        public NTeamMatchListFragment(Gender gender,
            NTeamTeamTypeDTO teamType,
            int yearFrom,
            int yearTo,
            List<NTeamMatchDTO> matches = null)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            UIFeatures = new UIFeature[] { UIFeature.SectionedListView };
            ViewModel = new NTeamMatchListViewModel(gender, teamType, yearFrom, yearTo, matches);
        }

        /// <summary>
        /// Leaves ViewModel and the page settings unset, so ViewModel stays null; ViewWillClose
        /// checks for that before calling CleanUp.
        /// </summary>
        public NTeamMatchListFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // InitView runs before SetupRX so RecyclerView is already assigned when the bindings
            // are set up.
            InitView();
            SetupRX();
        }
        
        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            ViewModel?.CleanUp();
        }
        
        private void InitView()
        {
            RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath =>
            {
                ViewModel.SelectedListIndexPath = indexPath;
                
            }, UIFeatures);
        }
        
        protected override void OnListItemSelected(ListItemModel listItem)
        {
            // Tiles with the match-program identifier carry a UnifiedMatch in Data; a match with a
            // result opens MatchFragment with "MatchFact" as its last argument, any other match
            // with an empty string.
            if (listItem.CellIdentifier == TileIdentifier.MatchProgram.ToString())
            {
                var match = (UnifiedMatch)listItem.Data!;

                if (match.HasResult)
                    new MatchFragment(match.MatchId, ViewModel.Gender, ViewModel.TeamType, "MatchFact").Push();
                else
                    new MatchFragment(match.MatchId, ViewModel.Gender, ViewModel.TeamType, "").Push();
            }

            // This is checked separately rather than as an else branch, so an item that is both a
            // match tile and a fetch-forward item does both.
            if (listItem.IsFetchForwardItem)
            {
                ViewModel.ListRefresh.Forward();
            }
        }
    }
}
