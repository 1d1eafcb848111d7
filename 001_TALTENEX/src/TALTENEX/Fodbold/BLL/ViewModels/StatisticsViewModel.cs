/*
 * Backs the statistics screen with a fixed title; RowPoolTeam stays null until a caller assigns
 * it.
 */
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL.ViewModels;
using Splat;
using SQLite;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using System.Reactive;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class StatisticsViewModel: ViewModelBase
    {                
        public RowPoolTeamModel RowPoolTeam { get; set; }

        public StatisticsViewModel() : base()
        {
            ViewTitle = "Statistik";
        }
    }
}
