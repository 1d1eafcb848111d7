/*
 * Requests navigation to the page registered as MatchTeamCardBookingPage in Present mode, carrying
 * a title, a subtitle and the RefereeBookingViewModel that page works with.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Utils;
using static System.AppPageManager;
using System.Reactive.Linq;
using AlreTor.BLL;
using ReactiveUI;
using System.Reactive.Disposables;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchTeamCardBookingPageRequest : PageRequest
    {
        public string Title { get; private set; }
        public string Subtitle { get; private set; }
        public RefereeBookingViewModel ViewModel { get; private set; }

        /// <summary>
        /// All three values are fixed here because their setters are private; the base constructor
        /// receives the page key and the presentation mode.
        /// </summary>
        public MatchTeamCardBookingPageRequest(string title, string subtitle, RefereeBookingViewModel viewModel)
            : base("MatchTeamCardBookingPage", PagePresentationMode.Present)
        {
            Title = title;
            Subtitle = subtitle;
            ViewModel = viewModel;
        }
    }
}
