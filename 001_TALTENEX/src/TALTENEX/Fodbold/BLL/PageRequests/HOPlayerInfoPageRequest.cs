/*
 * Carries the arguments for a page request identified by the name passed to the base constructor.
 * Its values are the person to show and a details flag, which is true unless the two-argument
 * constructor sets it.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class HOPlayerInfoPageRequest : PageRequest
    {
        public PersonDTO Person { get; set; }
        /// <summary>
        /// Defaults to true, so both the parameterless and the one-argument constructors leave
        /// details shown.
        /// </summary>
        public bool ShowDetails { get; set; } = true;

        public HOPlayerInfoPageRequest () : base ("HOPlayerInfoPage")
        {

        }

        public HOPlayerInfoPageRequest (PersonDTO person) : this ()
        {
            Person = person;
        }
        public HOPlayerInfoPageRequest (PersonDTO person, bool showDetails) : this ()
        {
            Person = person;
            ShowDetails = showDetails;
        }
    }
}
