namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// One line of a player's passport certificates: the club, what the certificate is
    /// (player certificate or supplementary permit) and, for a permit, the row it is for.
    /// </summary>
    public class PlayerClubCertificate
    {
        public ClubModel Club { get; set; }
        public string Detail { get; set; }
        public string RowName { get; set; }
    }
}
