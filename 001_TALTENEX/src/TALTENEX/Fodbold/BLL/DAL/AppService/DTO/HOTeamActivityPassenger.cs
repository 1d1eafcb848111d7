/*
 * Holds a person plus two car-placement flags for an activity.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class HOTeamActivityPassenger
    {
        public PersonDTO Person { get; set; }
        public bool OnCar { get; set; }
        public bool OnOtherCar { get; set; }
    }
}
