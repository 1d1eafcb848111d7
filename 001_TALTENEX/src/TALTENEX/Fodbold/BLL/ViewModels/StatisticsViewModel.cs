using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Services;
using ReactiveUI;
using AlreTor.BLL.ViewModels;
using Splat;
using SQLite;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.Helpers;
using AlreTor.BLL.Extensions;
using System.Reactive;
using TALTENEX.Fodbold.BLL.DAL.Remote.Data;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class StatisticsViewModel: ViewModelBase
    {                
        /// <summary>
        /// Plain auto-property with no change notification, so replacing it after binding is not
        /// signalled to the view.
        /// </summary>
        public RowPoolTeamModel RowPoolTeam { get; set; }

        public StatisticsViewModel() : base()
        {
            ViewTitle = "Statistik";
        }
    }
}
