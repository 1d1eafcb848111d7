/*
 * Base for club-office list view models, holding a list-load counter and a failure flag with its
 * message for subclasses.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficeListViewModelBase : ViewModelBase
    {
        bool _didFailLoadingList;
        /// <summary>
        /// Counts the list loads; the first load (1) is the one shown with a throttle.
        /// </summary>
        protected int DataVersion { get; set; }
        protected string FailedLoadingListMessage => TXT.DataTransferErrorMessageShort;
        protected bool DidFailLoadingList
        {
            // The getter resets the flag, so a failed load is reported once and later reads return
            // false until it is set again.
            get
            {
                var ret = _didFailLoadingList;
                _didFailLoadingList = false;
                return ret;
            }
            set => _didFailLoadingList = value;
        }
    }
}
