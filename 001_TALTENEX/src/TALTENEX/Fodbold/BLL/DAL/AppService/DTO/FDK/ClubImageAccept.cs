/*
 * Carries an image type id and whether it has been accepted.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class ClubImageAccept
    {
        public int TypeID { get; set; }
        public bool HasAccepted { get; set; }
    }
}
