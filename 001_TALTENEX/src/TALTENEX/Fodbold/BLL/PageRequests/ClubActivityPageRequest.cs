/*
 * Carries the arguments for opening the club activity page: an activity id and, optionally, a
 * contact person. Both can be changed after construction. Every constructor chains to the
 * parameterless one, so the page key reaches the base PageRequest from one place.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class ClubActivityPageRequest : PageRequest
    {
        public int ActivityId { get; set; }
        public PersonDTO ContactPerson { get; set; }
        public ClubActivityPageRequest() : base("ClubActivity")
        {

        }
        public ClubActivityPageRequest(int activityId) : this()
        {
            this.ActivityId = activityId;
        }
        public ClubActivityPageRequest(int activityId, PersonDTO contactPerson) : this()
        {
            this.ActivityId = activityId;
            this.ContactPerson = contactPerson;
        }
    }
}
