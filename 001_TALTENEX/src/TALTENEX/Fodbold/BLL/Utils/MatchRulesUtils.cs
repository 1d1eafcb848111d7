/*
 * Opens the match rules for a row. It fetches rule entries from the service and shows a rules page
 * when any come back. If none do, it falls back to a details page for the given URL, or to an
 * alert when the URL is blank too.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.RxUI;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class MatchRulesUtils
    {
        /// <summary>
        /// Declared async void, so callers cannot await it or observe its exceptions. Every scope
        /// except Referee queries as inspector.
        /// </summary>
        public static async void OpenMatchRules(MatchRulesScope scope, int rowId, int poolId, string matchRulesUrl, ViewModelBase viewModel)
        {
            var inspector = scope != MatchRulesScope.Referee;
            RxInteraction.Command.ShowHudSpinner();
            var result = await ServiceAPI.MatchRules.GetList(rowId, inspector);
            // The spinner is dismissed only after the awaited request returns.
            RxInteraction.Command.DismissHud();
            var rowExtraInfoDtoCollection = result?.SingleOrDefault;
            if (rowExtraInfoDtoCollection.NotNullAndAny())
            {
                viewModel.RequestPage(new MatchRulesPageRequest(rowId, poolId, matchRulesUrl, rowExtraInfoDtoCollection));
            }
            else
            {
                if (matchRulesUrl.HasVisibleCharacters())
                {
                    viewModel.RequestPage(new MatchRulesDetailsPageRequest(matchRulesUrl));
                }
                else
                {
                    RxInteraction.Command.ShowAlertDialog(TXT.Get("matchrules_unavailable_row"), TXT.Info, TXT.Ok);
                }
            }
        }
    }
}
