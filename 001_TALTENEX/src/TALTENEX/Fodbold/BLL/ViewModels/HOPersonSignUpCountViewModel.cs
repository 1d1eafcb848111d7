/*
 * Holds pairs of person sign-up count records for a view. Setting Items raises a change
 * notification only when the list reference changes, so editing the existing list in place does
 * not notify.
 */
namespace TALTENEX.Fodbold.BLL.ViewModels
{
    using DAL.AppService.DTO;
    using ReactiveUI;
    using System;
    using System.Collections.Generic;

    public class HOPersonSignUpCountViewModel : HOViewModelBase
    {
        private List<Tuple<HOTeamActivityPersonSignUpCountDTO, HOTeamActivityPersonSignUpCountDTO>> items;
        public List<Tuple<HOTeamActivityPersonSignUpCountDTO, HOTeamActivityPersonSignUpCountDTO>> Items { get => items; set => this.RaiseAndSetIfChanged(ref items, value); }

        /// <summary>
        /// Leaves Items null until it is assigned.
        /// </summary>
        public HOPersonSignUpCountViewModel()
        {

        }

        public HOPersonSignUpCountViewModel(List<Tuple<HOTeamActivityPersonSignUpCountDTO, HOTeamActivityPersonSignUpCountDTO>> items)
        {
            Items = items;
        }
    }
}
