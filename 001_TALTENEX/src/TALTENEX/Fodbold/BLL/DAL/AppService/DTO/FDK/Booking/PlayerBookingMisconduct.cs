
/*
 * A player misconduct entry: name, a category letter and number, and CategoryNumberName as a
 * separate text field that nothing here builds from the letter and number.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking
{
    public class PlayerBookingMisconduct
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string CategoryLetter { get; set; }
        public int Number { get; set; }
        public string CategoryNumberName { get; set; }
    }
}
