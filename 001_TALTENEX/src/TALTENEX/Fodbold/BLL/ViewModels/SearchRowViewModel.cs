/*
 * Holds the lookup lists for a search row: a fixed list of provinces built in the constructor,
 * plus divisions, unions and seasons fetched from a remote service. Each list is a
 * change-notifying property loaded by its own reactive command. GetBundle runs the three remote
 * loads one after another while IsBusy is raised, so one execution refreshes all of them.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class SearchRowViewModel: ViewModelBase
    {
        private List<DataItem> _provinces;
        private List<DivisionDTO> _divisions;
        private List<UnionDTO> _unions;
        private List<SeasonDTO> _seasons;

        /// <summary>
        /// Each list setter goes through RaiseAndSetIfChanged, so bound views are notified only
        /// when a different list instance is assigned.
        /// </summary>
        public List<DataItem> Provinces
        {
            get => _provinces;
            set => this.RaiseAndSetIfChanged(ref _provinces, value);
        }

        public List<DivisionDTO> Divisions
        {
            get => _divisions;
            set => this.RaiseAndSetIfChanged(ref _divisions, value);
        }

        public List<UnionDTO> Unions
        {
            get => _unions;
            set => this.RaiseAndSetIfChanged(ref _unions, value);
        }

        public List<SeasonDTO> Seasons
        {
            get => _seasons;
            set => this.RaiseAndSetIfChanged(ref _seasons, value);
        }

        /// <summary>
        /// GetBundle yields true once all three loads have been awaited; the other commands each
        /// return the list they loaded.
        /// </summary>
        public ReactiveCommand<Unit, bool> GetBundle { get; private set; }
        public ReactiveCommand<Unit, List<DivisionDTO>> GetDivisions { get; private set; }
        public ReactiveCommand<Unit, List<UnionDTO>> GetUnions { get; private set; }
        public ReactiveCommand<Unit, List<SeasonDTO>> GetSeasons { get; private set; }

        public SearchRowViewModel()
        {
            GetBundle = ReactiveCommand.CreateFromTask<bool>(_ => GetBundleImpl());
            GetDivisions = ReactiveCommand.CreateFromTask<List<DivisionDTO>>(_ => GetDivisionsImpl());
            GetUnions = ReactiveCommand.CreateFromTask<List<UnionDTO>>(_ => GetUnionsImpl());
            GetSeasons = ReactiveCommand.CreateFromTask<List<SeasonDTO>>(_ => GetSeasonsImpl());
                        
            // Entry 0 with Data -1 stands for no choice; the four real regions all carry Data 0,
            // so code reading a selection must tell them apart by Identifier.
            _provinces = new List<DataItem>
            {
                new DataItem{Data = -1, Title = TXT.NotChosen},
                new DataItem{Data = 0, Identifier = "nationwide", Title = "Landsdækkende"},
                new DataItem{Data = 0, Identifier = "jutland", Title = "Jylland"},
                new DataItem{Data = 0, Identifier = "funen", Title = "Fyn"},
                new DataItem{Data = 0, Identifier = "zealand", Title = "Sjælland inkl. øerne og Bornholm"},
            };
        }

        private async Task<bool> GetBundleImpl()
        {
            try
            {
                IsBusy = true;

                // The loads run one after another, so only one request is outstanding at a time
                // and Divisions is set before Unions and Seasons are requested.
                await GetDivisionsImpl();
                await GetUnionsImpl();
                await GetSeasonsImpl();

                IsBusy = false;
                // Each load catches its own exceptions and returns an empty list, so a failed
                // fetch does not reach the catch below and this still returns true.
                return true;
            }
            catch
            {
                // IsBusy is cleared on this path too, so the view is not left showing as busy.
                IsBusy = false;
                return false;
            }
        }

        private async Task<List<DivisionDTO>> GetDivisionsImpl()
        {
            try
            {
                var proxy = new ServiceProxy<string>("GetDivisions");

                // Parsed tells whether the service text could be read; when it could not, the
                // property is reset to an empty list instead of keeping the earlier data.
                var result = DivisionDTO.ParseList(await proxy.Get());

                if (result.Parsed)
                {
                    Divisions = result.List;
                }
                else
                {
                    Divisions = new List<DivisionDTO>();
                }
                return Divisions;
            }
            catch
            {
                // An exception from the request or the parsing returns a fresh empty list without
                // touching Divisions, so the property keeps what it held before.
                return new List<DivisionDTO>();
            }
        }

        private async Task<List<UnionDTO>> GetUnionsImpl()
        {
            try
            {
                var proxy = new ServiceProxy<string>("GetUnions");

                var result = UnionDTO.ParseList(await proxy.Get());

                if (result.Parsed)
                {
                    Unions = result.List;
                }
                else
                {
                    Unions = new List<UnionDTO>();
                }
                return Unions;
            }
            catch
            {
                // As with divisions, a thrown exception leaves Unions unchanged.
                return new List<UnionDTO>();
            }
        }

        private async Task<List<SeasonDTO>> GetSeasonsImpl()
        {
            try
            {
                // Seasons come from the service operation named GetYears.
                var proxy = new ServiceProxy<string>("GetYears");

                var result = SeasonDTO.ParseList(await proxy.Get());

                if (result.Parsed)
                {
                    Seasons = result.List;
                }
                else
                {
                    Seasons = new List<SeasonDTO>();
                }
                return Seasons;
            }
            catch
            {
                // A failure here likewise returns an empty list and leaves Seasons as it was.
                return new List<SeasonDTO>();
            }
        }

    }
}
